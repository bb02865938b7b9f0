using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Web.Script.Serialization;

using Velneto.RetailPlatform.Solrerio;
using Velneto.RetailPlatform.SOLRERIOOrderService;
using Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.WebApp
{
	/// <summary>
	/// This class is responsible for downloading raw order data.
	/// </summary>
	public class Order : IDownloader
	{
		// The configuration getter used to retrieve configuration and mapped values.
		CfgGetter _cfgGetter;

		// The order manifest object that will need to be serialized and uploaded to SOLRERIO.
		SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order _order;


		// The raw serialized order manifest that will need to be uploaded to SOLRERIO.
		string _serializedSolrerioOrder;

		// Object ued to get information about the retailer.
		Velneto.RetailPlatform.Solrerio.SolrerioDevice _solrerio;

		/// <summary>
		/// Retrieves SOLRERIO device information. Lazy initialize.
		/// </summary>
		Velneto.RetailPlatform.Solrerio.SolrerioDevice Solrerio
		{
			get
			{
				if (null == _solrerio)
				{
					string solrerioSytemId = CfgGetter.GetSolrerioSystemId();
					string solrerioCountryCode = CfgGetter.GetSolrerioCountryCode();
					_solrerio = new Velneto.RetailPlatform.Solrerio.SolrerioDevice(solrerioSytemId, solrerioCountryCode);
				}//if

				return _solrerio;
			}
		}


		// Object ued to get information about the retailer.
		Velneto.RetailPlatform.Solrerio.SolrerioConfig _solrerioCfg;

		/// <summary>
		/// Retrieves SOLRERIO configuration information. Lazy initialize.
		/// </summary>
		Velneto.RetailPlatform.Solrerio.SolrerioConfig SolrerioCfg
		{
			get
			{
				if (null == _solrerioCfg)
				{
					string solrerioSytemId = CfgGetter.GetSolrerioSystemId();
					string solrerioCountryCode = CfgGetter.GetSolrerioCountryCode();
					_solrerioCfg = new Velneto.RetailPlatform.Solrerio.SolrerioConfig(solrerioSytemId, solrerioCountryCode);
				}//if

				return _solrerioCfg;
			}
		}


		void SetSolrerioDeviceProperty(
			string propertyName
		  , Action<String> setValidString
		)
		{
			string tmp = Solrerio.GetStringProperty(propertyName);
			if (tmp != null && setValidString != null)
			{
				try
				{
					setValidString(tmp);
				}
				catch (Exception x)
				{
					Logger.LogError("SetSolrerioDeviceProperty - set handler threw an exception.", x);
				}
			}//if
		}//SetSolrerioDeviceProperty


		private class ErrorInformation
		{
			private List<string> _errorLines = new List<string>();

			public int LineCount { get { return _errorLines.Count; } }

			public string Code = "ok";

			public void AppendLine(string errorLine)
			{
				_errorLines.Add(errorLine);
			}


			public override string ToString()
			{
				var dict = new Dictionary<string, object>();
				dict.Add("code", Code);
				dict.Add("messages", _errorLines);
				var jss = new JavaScriptSerializer();
				return jss.Serialize(dict);
			}
		}


		private bool ValidatePartnerOrderInformation(Dictionary<string, object> data, out ErrorInformation err)
		{
			err = new ErrorInformation();
			if (data == null)
				return false;

			if (!data.ContainsKey("data"))
			{
				err.AppendLine("Required root field 'data' is missing.");
				return false;
			}//if

			var orderData = data["data"] as Dictionary<string, object>;
			if (orderData == null)
			{
				err.AppendLine("JSON 'data' is not a Dictionary<string,object> type.");
				return false;
			}


			bool isValid = true;

			string[] dataFields = new string[] {
			  "source_app"
			, "order_id"
			, "order_time"
			, "currency"
			, "items"
			, "order_subtotal"
			};
			var dt = DateTime.Now;
			foreach (string key in dataFields)
			{
				if (!orderData.ContainsKey(key))
				{
					err.AppendLine(string.Format("Required data field '{0}' is missing.", key));
					isValid = false;
				}//if
				else if (key.Equals("order_time"))
				{
					if (!DateTime.TryParse(orderData["order_time"] as string, out dt))
					{
						err.AppendLine(string.Format("The order_time value of '{0}' is invalid.", orderData["order_time"] as string));
						isValid = false;
					}//if
				}//if
			}//foreach

			var vatList = new List<Dictionary<string, object>>();


			if (orderData.ContainsKey("items"))
			{
				var items = orderData["items"] as object[];
				if (items == null)
				{
					err.AppendLine("items is not an object[] type.");
					isValid = false;
				}
				if (items != null)
				{
					string[] itemFields = new string[] {
					  "sku"
					, "id"
					, "name"
					, "quantity"
					, "gross_unit_price"
					, "item_subtotal"
					};

					foreach (var i in items)
					{
						var item = i as Dictionary<string, object>;
						if (item == null)
						{
							err.AppendLine(string.Format("item is not a Dictionary<string,object> type."));
							isValid = false;
						}
						else
						{
							foreach (string key in itemFields)
							{
								if (!item.ContainsKey(key))
								{
									err.AppendLine(string.Format("Required item field '{0}' is missing.", key));
									isValid = false;
								}//if
							}//foreach

							if (item.ContainsKey("vat"))
							{
								var vats = item["vat"] as object[];
								if (vats == null)
								{
									err.AppendLine(string.Format("vat is not an object[] type."));
									isValid = false;
								}
								else
								{
									Dictionary<string, object> v = null;
									foreach (var vatElement in vats)
									{
										v = vatElement as Dictionary<string, object>;
										if (v == null)
										{
											err.AppendLine(string.Format("vat element is not a Dictionary<string,object> type."));
											isValid = false;
										}
										else
										{
											vatList.Add(v);
										}//if
									}//foreach
								}//if
							}//if
						}//if
					}//foreach
				}//if
			}//if


			string[] vatfields = new string[] { "amount" };
			foreach (var vat in vatList)
			{
				if (vat == null)
				{
					err.AppendLine("'vat' element is not a valid JSON object.");
					isValid = false;
				}
				else
				{
					foreach (string key in vatfields)
					{
						if (!vat.ContainsKey(key))
						{
							err.AppendLine(string.Format("Required vat field '{0}' is missing.", key));
							isValid = false;
						}//if
					}//foreach
				}//if
			}//foreach


			if (0 < err.LineCount)
				err.Code = "validation_failed";

			return isValid;
		}//ValidatePartnerOrderInformation


		// Get the configuration value.
		private string GetConfigValue(string key)
		{
			if (null == _cfgGetter)
				_cfgGetter = new CfgGetter();

			string val, cfgPath;
			_cfgGetter.GetValue(key, out val, out cfgPath);
			return val;
		}//GetConfigValue


		// Get the SOLRERIO application id.
		private string GetAppId(string jsonSourceApp)
		{
			// squash it if need be.
			string mode = Cfg.GetString("WebApp", "mode");
			if ("staging".Equals(mode) && Cfg.ValueExists("WebApp\\solrerio\\staging", "app_id"))
			{
				return Cfg.GetString("WebApp\\solrerio\\staging", "app_id");
			}//if

			// Default value.
			return jsonSourceApp;
		}//GetAppId

		private string GetAppVersion()
		{
			// squash it if need be.
			string mode = Cfg.GetString("WebApp", "mode");
			if ("staging".Equals(mode) && Cfg.ValueExists("WebApp\\solrerio\\staging", "app_version"))
			{
				return Cfg.GetString("WebApp\\solrerio\\staging", "app_version");
			}//if

			// Default value.
			return "1.0";
		}//GetAppVersion


		// Infer the currency sent on the order request which should adhear to the ISO-4217 codes.
		private SOLRERIOOrderServiceV2Ref.OrderServiceV2.CurrencyType GetCurrencyType(string currency)
		{
			// Default value of USD.
			var curType = SOLRERIOOrderServiceV2Ref.OrderServiceV2.CurrencyType.USD;
			if (!Enum.TryParse(currency, out curType))
				curType = SOLRERIOOrderServiceV2Ref.OrderServiceV2.CurrencyType.USD;

			return curType;
		}//GetCurrencyType



		private string GetTwoLetterCountry()
		{
			String result = GetConfigValue("country");

			if (result != null && result.Length != 2)
			{
				Logger.LogTrivial("GetTwoLetterCountry - country is '" + result + "'. Doing a lookup in the CountryCodeMap.");
				result = Cfg.GetString("CountryCodeMap", result);
				Logger.LogTrivial("GetTwoLetterCountry - After CountryCodeMap the country code is '" + result + "'.");

				if (result == null || result.Length != 2)
				{
					Logger.LogWarning("GetTwoLetterCountry - invalid country code '" + result + "' substituting 'US'.");
					result = "US";
				}//if
			}//if

			return result;
		}//GetTwoLetterCountry


		private SOLRERIOOrderServiceV2Ref.OrderServiceV2.Country2Type GetCountryType(string twoLetterCountry)
		{
			if (String.IsNullOrWhiteSpace(twoLetterCountry))
			{
				return SOLRERIOOrderServiceV2Ref.OrderServiceV2.Country2Type.US;
			}//if

			var countryCode = SOLRERIOOrderServiceV2Ref.OrderServiceV2.Country2Type.US;
			if (!Enum.TryParse(twoLetterCountry, out countryCode))
			{
				countryCode = SOLRERIOOrderServiceV2Ref.OrderServiceV2.Country2Type.US;
			}//if

			return countryCode;
		}//GetCountryType


		private SOLRERIOOrderServiceV2Ref.OrderServiceV2.Language2Type GetLanguageType()
		{
			String locale = GetConfigValue("locale");
			if (String.IsNullOrWhiteSpace(locale))
			{
				return SOLRERIOOrderServiceV2Ref.OrderServiceV2.Language2Type.en;
			}//if

			var language = SOLRERIOOrderServiceV2Ref.OrderServiceV2.Language2Type.en;
			if (!Enum.TryParse(locale.Split(new char[] { '_', '-' })[0], out language))
			{
				language = SOLRERIOOrderServiceV2Ref.OrderServiceV2.Language2Type.en;
			}//if

			return language;
		}//GetLanguageType

		// Get the retailer store ID.
		private string GetRetailerStoreId()
		{
			var id = string.Empty;
			try
			{
				id = Solrerio.RetailerStoreID;
				Logger.LogTrivial("GetRetailerStoreId() - retailer store id is '" + (id != null ? id : "NULL") + "'.");
			}
			catch (Exception x)
			{
				id = string.Empty;
				Logger.LogError("GetRetailerStoreId - exception getting the RetailerStoreID using a SolrerioDevice. " + x.ToString());
			}//try-catch
			return id;
		}//GetRetailerStoreId


		/// <summary>
		/// Composes an order manifest using the SOLRERIO Order Service web service request object.
		/// </summary>
		private SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order CreateOrderManifest(string solrerioOrderId, Dictionary<string, object> json)
		{
			var order = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order();
			order.ID = solrerioOrderId;


			string mode = Cfg.GetString("WebApp", "mode");
			if ("production".Equals(mode))
				order.type = SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderType.Production;
			else
				order.type = SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderType.Submitted;


			var dt = DateTime.Now;
			if (!DateTime.TryParse(json["order_time"] as string, out dt))
			{
				dt = DateTime.Now;
			}
			order.date = dt;

			order.version = "2.4.1";


			order.Header = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderHeader();
			SOLRERIOOrderServiceV2Ref.OrderServiceV2.SourceServiceType source = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.SourceServiceType();
			source.Application = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.ApplicationType();
			source.Application.Name = GetAppId(json["source_app"] as string);
			source.Application.Version = GetAppVersion();


			source.Locale = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.LocaleType();
			source.Locale.country = GetCountryType(GetTwoLetterCountry());
			source.Locale.language = GetLanguageType();
			source.Locale.locale = GetConfigValue("locale");

			order.Header.SourceService = source;


			Dictionary<string, object> jsonItem = null;
			var items = new List<SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderLineType>();
			int olNum = 1;

			foreach (var i in json["items"] as object[])
			{
				jsonItem = i as Dictionary<string, object>;
				var item = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderLineType();
				item.OrderLineID = String.Format("OL{0:000000}", olNum);
				item.Quantity = Convert.ToString(jsonItem["quantity"]);

				// OrderLine.ProductCode.
				item.ProductCode = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderLineTypeProductCode();
				item.ProductCode.Description = Convert.ToString(jsonItem["name"]);
				item.ProductCode.Value = Convert.ToString(jsonItem["id"]);

				// OrderLine.AdditionalProductCode.
				var addProdCode = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderLineTypeAdditionalProductCode();
				addProdCode.ProductCode = Convert.ToString(jsonItem["sku"]);
				addProdCode.Type = "SKU";
				item.AdditionalProductCode = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderLineTypeAdditionalProductCode[] { addProdCode };

				// OrderLine.Priceable.Pricing.
				item.Priceable = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.PriceableType();
				item.Priceable.Pricing = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.PricingType();
				item.Priceable.Pricing.currency = GetCurrencyType(json["currency"] as string);
				item.Priceable.Pricing.SubTotalEach = Convert.ToDecimal(jsonItem["gross_unit_price"]);
				item.Priceable.Pricing.SubTotalEachSpecified = true;
				item.Priceable.Pricing.TotalEach = Convert.ToDecimal(jsonItem["gross_unit_price"]);
				item.Priceable.Pricing.TotalEachSpecified = true;
				item.Priceable.Pricing.SubTotal = Convert.ToDecimal(jsonItem["item_subtotal"]);
				item.Priceable.Pricing.Total = Convert.ToDecimal(jsonItem["item_subtotal"]);

				if (jsonItem.ContainsKey("vat"))
				{
					Dictionary<string, object> jsonVat = null;
					var vats = jsonItem["vat"] as object[];
					if (vats != null && 0 < vats.Length)
					{
						var taxes = new List<SOLRERIOOrderServiceV2Ref.OrderServiceV2.PricingTypeAdditionalTaxesEach>();

						foreach (var v in vats)
						{
							jsonVat = v as Dictionary<string, object>;
							var vat = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.PricingTypeAdditionalTaxesEach();

							if (jsonVat.ContainsKey("name"))
							{
								vat.Type = jsonVat["name"] as string;
							}//if

							vat.Value = Convert.ToDecimal(jsonVat["amount"]);

							taxes.Add(vat);
						}//foreach
						item.Priceable.Pricing.AdditionalTaxesEach = taxes.ToArray();
					}//if
				}//if


				items.Add(item);
				++olNum;
			}//foreach

			// Address List for customer
			var consumerAddress = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.AddressType();
			consumerAddress.AddressID = "NA_dummy_address_ID";			// Must have a reference to consumer's address id
			consumerAddress.Name = "N/A";					// Customer's shipping name
			consumerAddress.Address1 = "N/A";				// Customer's shipping address
			consumerAddress.ZipCode = "N/A";              // Customer's shipping zip code
			consumerAddress.City = "N/A";                 // Customer's shipping city

			consumerAddress.Locale = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.LocaleType();
			consumerAddress.Locale.country = GetCountryType(GetTwoLetterCountry());
			consumerAddress.Locale.language = GetLanguageType();
			consumerAddress.Locale.locale = GetConfigValue("locale");


		    // Order Properties
			var props = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderPropertiesType();
			props.ConsumerDetails = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.ConsumerDetailsType();
			props.ConsumerDetails.ConsumerID = "NA_dummy_consumer_ID";
			props.ConsumerDetails.ConsumerAddressID = consumerAddress.AddressID;		// Must have a reference to consumer's address id

			// Delivery Items Details List
			var deliveryItem = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.DeliveryItemType();
			deliveryItem.DeliveryItemID = "NA_dummy_delivery_item_ID";			// Must have a reference to delivery item id
			deliveryItem.DeliveryMethod = "OUTLET";
			deliveryItem.DeliveryAddressID = consumerAddress.AddressID;					// Must have a refrence to consumer address Id
			props.DeliveryDetails = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.DeliveryItemType[] { deliveryItem };


			// Get the address information for the store.
			var storeAddress = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.AddressType();
			storeAddress.AddressID = "store_address_ID";				// Must have a refrence to retailer address Id
			SetSolrerioDeviceProperty("name", new Action<String>(x => storeAddress.Name = x));			// Retailer Name as it appears on the receipt
			SetSolrerioDeviceProperty("address1", new Action<String>(x => storeAddress.Address1 = x));	// Retailer Address as it appears on the receipt
			SetSolrerioDeviceProperty("zip", new Action<String>(x => storeAddress.ZipCode = x));		// Retailer Zip code as it appears on the receipt
			SetSolrerioDeviceProperty("city", new Action<String>(x => storeAddress.City = x));			// Retailer City as it appears on the receipt

			storeAddress.Locale = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.LocaleType();
			storeAddress.Locale.country = GetCountryType(GetTwoLetterCountry());
			storeAddress.Locale.language = GetLanguageType();
			storeAddress.Locale.locale = GetConfigValue("locale");

		    var orderVendorDetails = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.VendorDetailsType();
			SetSolrerioDeviceProperty("retailerId", new Action<String>(x => orderVendorDetails.VendorID = x));
			orderVendorDetails.VendorOrderID = Convert.ToString(json["order_id"]);
			orderVendorDetails.VendorOutlet = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.VendorDetailsTypeVendorOutlet();
			orderVendorDetails.VendorOutlet.AddressID = storeAddress.AddressID;
			orderVendorDetails.VendorOutlet.OutletID = GetRetailerStoreId();
			orderVendorDetails.VendorUnitID = CfgGetter.GetSolrerioSystemId();
			props.VendorDetails = orderVendorDetails;


			// Set order totals and pricing.
			var orderPricing = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderPricingType();
			orderPricing.currency = GetCurrencyType(json["currency"] as string);
			orderPricing.SubTotal = Convert.ToDecimal(json["order_subtotal"]);
			orderPricing.SubTotalSpecified = true;
			orderPricing.Total = Convert.ToDecimal(json["order_subtotal"]);
			props.Pricing = orderPricing;

			props.PaymentDetails = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.PaymentDetailsType();
			string paymentMethod = "PICKUP";


			if (json.ContainsKey("needs_approval") && Convert.ToBoolean(json["needs_approval"]))
			{
				// If the order needs approval we will by default end up with a status of HOLD.
				Logger.LogTrivial("CreateOrderManifest - partner wants the order to be approved.");
				paymentMethod = "HOLD";

				// However...
				// Allow the SOLRERIO KDSv3 retail store configuration to override what the request wants.
				// The manual approval flow is supported based on the presence of KMOrderAutoRelease, which should
				// be a truthy string that equates to true and if that is set then the KMOrderAutoRelease should
				// be overriden in favor false. If the value is false then the partner's request will control
				// how the update should be approved.
				bool doAutoRelease = false;
				string tmp = SolrerioCfg.GetStringProperty("KMOrderAutoRelease");

				if (tmp != null)
				{
					Logger.LogTrivial("CreateOrderManifest - retailer override '{0}' has been provided via SOLRERIO.", new object[] { tmp });
					// There is a override... KMOrderAutoRelease is present...
					if (!Boolean.TryParse(tmp, out doAutoRelease))
					{
						// Default to not manually controlling the order...
						doAutoRelease = false;
					}
				}//if


				// Finally... 
				// Update the outgoing value of payment method to PICKUP so that order fulfillment starts immediately...
				if (doAutoRelease)
				{
					Logger.LogTrivial("CreateOrderManifest - retailer auto release is overriding the partner request for manual approval.");
					paymentMethod = "PICKUP";
				}//if
			}//if




			Logger.LogTrivial("CreateOrderManifest - setting approval choice (payment method) to: '{0}'. 'HOLD' means wait for approval from the retail clerk, 'PICKUP' indicates order fulfillment should start immediately.", new object[] { paymentMethod });
			props.PaymentDetails.PaymentMethod = paymentMethod;

			var body = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.OrderBody();
			body.OrderProperties = props;
			body.OrderLineList = items.ToArray();
			body.AddressList = new SOLRERIOOrderServiceV2Ref.OrderServiceV2.AddressType[] { consumerAddress, storeAddress };
			order.Body = body;

			return order;
		}//CreateOrderManifest


		/// <summary>
		/// Get the serialized Web service request object to manifest the order in SOLRERIO.
		/// </summary>
		public string SerializedSolrerioOrder
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_serializedSolrerioOrder))
				{
					if (_order == null)
						return null;
					// Attempt to serialize the SOLRERIO order object...
					try
					{
						var to = new StringBuilder();

						using (var tw = new StringWriterEncoding(to, Encoding.UTF8))
						{
							XmlSerializer xs = new XmlSerializer(_order.GetType(), "http://namespace.solrerio.velneto.com/common/v2_4_1/order");
							xs.Serialize(tw, _order);
						}//using-StringWriter

						_serializedSolrerioOrder = to.ToString();
					}
					catch
					{
						_serializedSolrerioOrder = string.Empty;
					}
				}//if

				return _serializedSolrerioOrder;
			}//get
		}//SerializedSolrerioOrder


		/// <summary>
		/// Interface method to actually perform the upload of the data to back-end. The transform method will have already been called at this point. 
		/// </summary>
		/// <param name="response">
		/// Reference to the ApiResponse that represents any resonse captured from the PUT request.
		/// NOTE that the ReponseData property will contain the RAW JSON-request body.
		/// </param>
		/// <param name="jsonErrorMessage">
		/// Reference to a string that will contain the RAW JSON response 'message' body if the upload should fail.
		/// </param>
		/// <returns>
		/// Returns true if the data was uploaded without incident. If the upload fails this shoud return false and
		/// the exception argument will either contain a string describing the exception or an actual reference to the captured exception.
		/// This return type is heavily dependent on the urlSet being used and hence consistent behavior across different implementations
		/// is not guaranteed.
		/// </returns>
		public bool UploadOrderInformationToSolrerio(ApiResponse response, out string jsonErrorMessage)
		{
			jsonErrorMessage = null;

			if (ResponseStatus.OK != response.ExceptionStatus)
				return false;

			var serializer = new JavaScriptSerializer();
			var data = serializer.DeserializeObject(response.ResponseData) as Dictionary<string, object>;
			ErrorInformation err;

			if (!ValidatePartnerOrderInformation(data, out err))
			{
				jsonErrorMessage = err.ToString();
				return false;
			}//if


			var orderData = data["data"] as Dictionary<string, object>;


			// This is the SOLRERIO Order Service Web service request object.
			var solrerioOrderRequest = new SOLRERIOOrderService.SOLRERIOOrderRequest();
			solrerioOrderRequest.app = GetAppId(orderData["source_app"] as string);
			solrerioOrderRequest.app_version = GetAppVersion();

			SetSolrerioDeviceProperty("retailerId", new Action<String>(x => solrerioOrderRequest.retailer = x));
			solrerioOrderRequest.vendor_order_id = Convert.ToString(orderData["order_id"]);


			// This is the SOLRERIO Order Service provider.
			// Obtain it configuration.
			string mode = Cfg.GetString("WebApp", "mode");
			SOLRERIOOrderService.IKDFSOrderService ks = null;
			SOLRERIOOrderService.SOLRERIOOrderResponse solrerioResp = null;


			// Transfer this content into the SOLRERIO order.
			// The web service SOLRERIO Order Service accepts the IKDFSOrderService serviceProvider
			// and the SOLRERIOOrderRequest request and provides back the normal serviceProvider

			// 1) Instruct the SOLRERIO Order essentials to create a SOLRERIO Order manifest.
			// NOTE that the Order Service calls out to SOLRERIO directly, it does not use the
			// WebAPI to provide is 'URLs'.
			try
			{
				ks = new SOLRERIOOrderService.SOLRERIOOrderService(null);
				ks.DeviceId = CfgGetter.GetSolrerioSystemId();
				ks.URL = Cfg.GetString("WebApp\\solrerio\\" + mode, "url");
				ks.UserId = Cfg.GetString("WebAppSecure\\solrerio\\" + mode, "name");
				ks.Password = Cfg.GetString("WebAppSecure\\solrerio\\" + mode, "password");


				solrerioResp = ks.CreateOrder(solrerioOrderRequest);

				if (!solrerioResp.status.code.Equals("ok", StringComparison.InvariantCultureIgnoreCase))
				{
					var errInfo = new ErrorInformation();
					errInfo.Code = solrerioResp.status.code;
					errInfo.AppendLine("Failed to store order information (create SOLRERIO order).");
					errInfo.AppendLine(solrerioResp.status.text);
					jsonErrorMessage = errInfo.ToString();


					var _sb = new StringBuilder();

					_sb.Append("CreateOrder failed. mode: '");
					_sb.Append(mode);
					_sb.Append("', app: '");
					_sb.Append(solrerioOrderRequest.app ?? "MISSING");
					_sb.Append("', retailer: '");
					_sb.Append(solrerioOrderRequest.retailer ?? "MISSING");
					_sb.Append("', device ID: '");
					_sb.Append(ks.DeviceId ?? "MISSING");
					_sb.Append("', status code: '");
					_sb.Append(solrerioResp.status.code ?? "MISSING");
					_sb.Append("', status text: '");
					_sb.Append(solrerioResp.status.text ?? "MISSING");
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("'");

					Logger.SolrerioRequest(false, solrerioOrderRequest.app, ks.URL, _sb.ToString());

					return false;
				}//if
				else
				{
					var _sb = new StringBuilder();
					_sb.Append("CreateOrder success. mode: '");
					_sb.Append(mode);
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("'");

					Logger.SolrerioRequest(true, solrerioOrderRequest.app, ks.URL, _sb.ToString());
				}//else
			}
			catch (System.Net.WebException x)
			{
				string httpStatus = string.Empty;
				if (x.Status == System.Net.WebExceptionStatus.ProtocolError)
				{
					var http = x.Response as System.Net.HttpWebResponse;
					if (http != null)
						httpStatus = ((int)http.StatusCode).ToString();
				}//if-ProtocolError

				string errorResponseBody = ((SOLRERIOOrderService.SOLRERIOOrderService)ks).LastErrorResponseBody;

				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to store order information (create SOLRERIO order).");
				errInfo.AppendLine("HTTP status '" + httpStatus + "'");
				errInfo.AppendLine("Error response body '" + (string.IsNullOrWhiteSpace(errorResponseBody) ? "NONE" : errorResponseBody) + "'");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();


				var _sb = new StringBuilder();

				_sb.Append("CreateOrder failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', app: '");
				_sb.Append(solrerioOrderRequest.app ?? "MISSING");
				_sb.Append("', retailer: '");
				_sb.Append(solrerioOrderRequest.retailer ?? "MISSING");
				_sb.Append("', device ID: '");
				_sb.Append(ks.DeviceId ?? "MISSING");
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', WebException: ");
				_sb.Append(x.ToString());
				_sb.Append(", response body: '");
				_sb.Append(string.IsNullOrWhiteSpace(errorResponseBody) ? "NONE" : errorResponseBody);
				_sb.Append("'");

				Logger.SolrerioRequest(false, solrerioOrderRequest.app, ks.URL, _sb.ToString());

				return false;
			}
			catch (Exception x)
			{
				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to store order information (create SOLRERIO order).");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();

				var _sb = new StringBuilder();

				_sb.Append("CreateOrder failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', Exception: ");
				_sb.Append(x.ToString());


				Logger.SolrerioRequest(false, solrerioOrderRequest.app, ks.URL, _sb.ToString());

				return false;
			}//try-catch


			// 2) Compose and upload the order manifest object. Once this has succeeded
			// then the resulting SOLRERIO order Id is added to the outgoing payload and returned to the caller.
			// The caller is a KM applicationr actually making the call to the WebApp PUT /put_order service
			// directly (and not the URL).
			try
			{
				_order = CreateOrderManifest(solrerioResp.result.orderId, orderData);
				var solrerioStatus = ks.UploadOrderManifest(_order);
				if (!solrerioStatus.code.Equals("ok", StringComparison.InvariantCultureIgnoreCase))
				{
					var errInfo = new ErrorInformation();
					errInfo.Code = solrerioStatus.code;
					errInfo.AppendLine("Failed to store order information (upload SOLRERIO order manifest).");
					errInfo.AppendLine(solrerioStatus.text);
					jsonErrorMessage = errInfo.ToString();


					var _sb = new StringBuilder();

					_sb.Append("UploadOrderManifest failed. mode: '");
					_sb.Append(mode);
					_sb.Append("', status code: '");
					_sb.Append(solrerioStatus.code ?? "MISSING");
					_sb.Append("', status text: '");
					_sb.Append(solrerioStatus.text ?? "MISSING");
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("'");

					Logger.SolrerioRequest(false, solrerioOrderRequest.app, ks.URL, _sb.ToString());

					return false;
				}//if
				else
				{
					var _sb = new StringBuilder();

					_sb.Append("UploadOrderManifest success. mode: '");
					_sb.Append(mode);
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("', SOLRERIO order ID: '");
					_sb.Append(solrerioResp.result.orderId);
					_sb.Append("'");

					Logger.SolrerioRequest(true, solrerioOrderRequest.app, ks.URL, _sb.ToString());
				}//else
			}
			catch (System.Net.WebException x)
			{
				string httpStatus = string.Empty;
				if (x.Status == System.Net.WebExceptionStatus.ProtocolError)
				{
					var http = x.Response as System.Net.HttpWebResponse;
					if (http != null)
						httpStatus = ((int)http.StatusCode).ToString();
				}//if-ProtocolError

				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to store order information (upload SOLRERIO order manifest).");
				errInfo.AppendLine("HTTP status '" + httpStatus + "'");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();

				var _sb = new StringBuilder();

				_sb.Append("UploadOrderManifest failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', WebException: ");
				_sb.Append(x.ToString());

				Logger.SolrerioRequest(false, orderData.ContainsKey("source_app") ? orderData["source_app"] as string : "MISSING", ks.URL, _sb.ToString());

				return false;
			}
			catch (Exception x)
			{
				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to store order information (upload SOLRERIO order manifest).");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();


				var _sb = new StringBuilder();

				_sb.Append("UploadOrderManifest failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', Exception: ");
				_sb.Append(x.ToString());


				Logger.SolrerioRequest(false, orderData.ContainsKey("source_app") ? orderData["source_app"] as string : "MISSING", ks.URL, _sb.ToString());

				return false;
			}//try-catch


			// 3) Instruct SOLRERIO to submit the order and start processesing it.
			try
			{
				var solrerioStatus = ks.SubmitOrder(solrerioResp.result.orderId);
				if (!solrerioStatus.code.Equals("ok", StringComparison.InvariantCultureIgnoreCase))
				{
					var errInfo = new ErrorInformation();
					errInfo.Code = solrerioStatus.code;
					errInfo.AppendLine("Failed to submit the order (submit order).");
					errInfo.AppendLine(solrerioStatus.text);
					jsonErrorMessage = errInfo.ToString();


					var _sb = new StringBuilder();

					_sb.Append("SubmitOrder failed. mode: '");
					_sb.Append(mode);
					_sb.Append("', status code: '");
					_sb.Append(solrerioStatus.code ?? "MISSING");
					_sb.Append("', status text: '");
					_sb.Append(solrerioStatus.text ?? "MISSING");
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("'");

					Logger.SolrerioRequest(false, solrerioOrderRequest.app, ks.URL, _sb.ToString());

					return false;
				}//if
				else
				{
					var _sb = new StringBuilder();
					_sb.Append("SubmitOrder success. mode: '");
					_sb.Append(mode);
					_sb.Append("', vendor order ID: '");
					_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
					_sb.Append("', SOLRERIO order ID: '");
					_sb.Append(solrerioResp.result.orderId);
					_sb.Append("'");

					Logger.SolrerioRequest(true, solrerioOrderRequest.app, ks.URL, _sb.ToString());
				}//else
			}
			catch (System.Net.WebException x)
			{
				string httpStatus = string.Empty;
				if (x.Status == System.Net.WebExceptionStatus.ProtocolError)
				{
					var http = x.Response as System.Net.HttpWebResponse;
					if (http != null)
						httpStatus = ((int)http.StatusCode).ToString();
				}//if-ProtocolError

				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to submit the order (submit SOLRERIO order).");
				errInfo.AppendLine("HTTP status '" + httpStatus + "'");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();


				var _sb = new StringBuilder();

				_sb.Append("SubmitOrder failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', WebException: ");
				_sb.Append(x.ToString());

				Logger.SolrerioRequest(false, orderData.ContainsKey("source_app") ? orderData["source_app"] as string : "MISSING", ks.URL, _sb.ToString());

				return false;
			}
			catch (Exception x)
			{
				var errInfo = new ErrorInformation();
				errInfo.AppendLine("Failed to submit the order (submit SOLRERIO order).");
				errInfo.AppendLine(x.ToString());
				jsonErrorMessage = errInfo.ToString();

				var _sb = new StringBuilder();

				_sb.Append("SubmitOrder failed. mode: '");
				_sb.Append(mode);
				_sb.Append("', vendor order ID: '");
				_sb.Append(orderData.ContainsKey("order_id") ? orderData["order_id"] as string : "MISSING");
				_sb.Append("', Exception: ");
				_sb.Append(x.ToString());

				Logger.SolrerioRequest(false, orderData.ContainsKey("source_app") ? orderData["source_app"] as string : "MISSING", ks.URL, _sb.ToString());

				return false;
			}//try-catch




			return true;
		}//UploadOrderInformationToSolrerio




		/// <summary>
		/// Get a reference to the IWebAppSdk subsystem that can be used for advanced services.
		/// </summary>
		public IWebAppSdk Sdk { get; set; }

		/// <summary>
		/// Interface method to perform the download log item to back-end.
		/// The navigation URL given back from the answer request does not apparently require any modification.
		/// </summary>
		/// <param name="http">Reference to the IHttpMethods provider instance that should be used to upload the data.</param>
		/// <param name="navigationUrl">The RFC compliant URL reference to use while navigating to the order media ordered.</param>
		/// <param name="callback">The ProgressCallback delegate responsible for recording upload status.</param> 
		public void Download(IHttpMethods http, string navigationUrl, ProgressCallback callback)
		{
			var response = http.Get(new UriBuilder(navigationUrl));
			Logger.ApiRequest(Logger.LogLevel.Trivial, InterfaceDef.LOGDESTINATION_PUT_ORDER, TransmitMethod.GET.ToString(), navigationUrl,
			ResponseStatus.OK != response.ExceptionStatus ? ((response.Exception != null) ? response.Exception.ToString() : "No exception information.") : (response.ResponseData ?? string.Empty));

			if (null != callback)
				callback(InterfaceDef.PRIMITIVE_NUMBER, InterfaceDef.PRIMITIVE_NUMBER, response);
		}//Download
	}//class Order
}//namespace
