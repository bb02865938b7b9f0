/*
 * Builds the N2R sections of an order receipt on top of the product-summary block builder.
 * AddLineHandlers maps template line names to handler methods, and each handler returns an
 * ArrayList of lines for its template line. DoBeginComposeReceipt must run before any handler,
 * because it loads the order row, the pricing calculator, the barcode settings and the split-order
 * total that the handlers read from fields. Price listings come from RetrieveProductDescriptions,
 * which walks the calculator's line items through GetPriceBlock and AddLineItemBarCode and then
 * adds subtotal, fees, taxes and order total. RetrieveProductDescriptionsEX produces the same
 * listing as plain strings at a width the caller chooses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ReceiptBlockBuilders;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Net2RetailSettingsHelper;
using PricingLineItem = Velneto.PM.AppObjects.PricingLineItem;

namespace Velneto.PM.ReceiptBlockBuilders
{


	/// <summary>
	/// The fields below hold per-receipt state. DoBeginComposeReceipt refills them at the start of
	/// each receipt, and the handlers then read them while the template is laid out.
	/// </summary>
	public class N2RBlockBuilder : Velneto.RetailPlatform.ReceiptBlockBuilders.ProductSummaryBlockBuilder
	{
		/// <summary>
		/// Default column count for right-aligning price lines with PadLeft and PadRight.
		/// DoBeginComposeReceipt restores it for every receipt.
		/// </summary>
		private const int PRINTERWIDTH = 48;  // Thermal printer
		private IShoppingCart _cart = null;
		/// <summary>
		/// Order row loaded in DoBeginComposeReceipt. Handlers read it inside try blocks, so a
		/// missing row gives empty or default output instead of an exception.
		/// </summary>
		private IRow _BOOrder = null;
		private PricingCalculator _PC = null;
		/// <summary>
		/// When true, lines are TextLineNode entries built by CreateTextNodes. When false, they are
		/// plain strings; only RetrieveProductDescriptionsEX turns this off.
		/// </summary>
		private bool _useLineFormatter = true;
		/// <summary>
		/// Target width for the PadLeft and PadRight alignment in the price listing.
		/// RetrieveProductDescriptionsEX overrides it for one call.
		/// </summary>
		private int _lineWidth = PRINTERWIDTH;
		private string _ITF_ORDERTOTAL = null;
		/// <summary>
		/// Zero means the order is not split. The first receipt subtracts this amount from its
		/// order total, and the secondary receipt prints only this amount.
		/// </summary>
		private Decimal _SplitProductTotal = 0m;  //if applicable: order total for the products that, in this case, are on the 2nd page


		public N2RBlockBuilder() { }


		/// <summary>
		/// The caller supplies the calculator and width, and output is plain strings rather than
		/// text nodes. The listing puts names and quantities on one line with no unit price,
		/// followed by any invoice comments. These settings stay in the fields until the next
		/// DoBeginComposeReceipt resets them.
		/// </summary>
		public ArrayList RetrieveProductDescriptionsEX(PricingCalculator aPC, int width)
		{
			_PC = aPC;
			_useLineFormatter = false;
			_lineWidth = width;
			ArrayList lines = RetrieveProductDescriptions(false, false, false);
			lines.AddRange(InvoiceCommentsHandler(null));

			return lines;
		}


		/// <summary>
		/// The base registrations are added first so that inherited line names remain available
		/// next to the N2R names registered here.
		/// </summary>
		override protected void AddLineHandlers()
		{
			base.AddLineHandlers();

			_lineHandlerDelegates.Add("InvoiceComments", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(InvoiceCommentsHandler));
			_lineHandlerDelegates.Add("N2RItemDescriptions", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RItemDescriptionsHandler));
			_lineHandlerDelegates.Add("N2RItemDescription", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RItemDescriptionHandler));
			_lineHandlerDelegates.Add("CribSeparator", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(CribSeparatorHandler));
			_lineHandlerDelegates.Add("N2RLastNameHeader", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RLastNameHeaderHandler));
			_lineHandlerDelegates.Add("N2RFullName", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RFullNameHandler));
			_lineHandlerDelegates.Add("N2RCustomerData", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RCustomerDataHandler));
			_lineHandlerDelegates.Add("OrderNumber", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(OrderNumberHandler));
			_lineHandlerDelegates.Add("ExternalOrderNumber", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(ExternalOrderNumberHandler));
			_lineHandlerDelegates.Add("N2ROrderIDs", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(OrderIDsHandler));
			_lineHandlerDelegates.Add("NetBrandOnly", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RNetBrandOnlyHandler));
			_lineHandlerDelegates.Add("NetReprint", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RNetReprintHandler));
			_lineHandlerDelegates.Add("NetBrand", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RNetBrandHandler));
			_lineHandlerDelegates.Add("SplitOrder", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RSplitOrderHandler));
			_lineHandlerDelegates.Add("N2RPayment", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RPaymentHandler));
			_lineHandlerDelegates.Add("N2RInstructions", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RInstructionsHandler));
			_lineHandlerDelegates.Add("N2RPrintInstructions", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RPrintInstructionsHandler));
			_lineHandlerDelegates.Add("N2ROrderTotalBarcode", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2ROrderTotalBarcodeHandler));
			_lineHandlerDelegates.Add("N2RTotalPrints", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(N2RTotalPrintsHandler));
			_lineHandlerDelegates.Add("IncompleteOrder", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(IncompleteOrderHandler));
			_lineHandlerDelegates.Add("CustomerOrStoreCopy", new Velneto.RetailPlatform.ReceiptPrinting.LineHandlerBlockBuilderBase.LineHandlerDelegate(CustomerOrStoreCopyHandler));
		}


		/// <summary>
		/// Every optional value read from _blockBuilderData falls back to a default when its key is
		/// missing or holds the wrong type. That lets a receipt still print when the caller
		/// supplied only part of the data.
		/// </summary>
		override protected void DoBeginComposeReceipt()
		{
			_barcodeFormatValue = (int)ReceiptSettingHelper.BarcodeMode;

			// Resets the formatting choices that RetrieveProductDescriptionsEX may have changed on
			// this instance.
			_useLineFormatter = true;
			_lineWidth = PRINTERWIDTH;
			_throwBarcode128Error = true;

			// The following try is meant to grab whatever's been
			// stored in the data member and in if it fails, that's
			// ok because I will only be type casting it to the
			// IShoppingCart type for userport printing.
			_cart = null;
			try
			{
  				_cart = (IShoppingCart)_blockBuilderData[ BlockBuilderHelper.SHOPPING_CART_KEY ];
			}
			catch (Exception) {}

			// One outer try encloses all the loading below, so an exception at any step skips
			// every later step, and the fields after it keep their earlier values.
			try
			{
				_orderId = (int)_blockBuilderData[ BlockBuilderHelper.DATABASE_ORDER_ID ];
				_partnerProgramAppIDPrefix = Cfg.GetString("kpkBlockBuilder\\ProductSummary\\", "PartnerProgramAppIDPrefix", "PN");

				uint slot;
				string machineName;
				// The order id encodes which slot and machine the order belongs to. Slot 0 and the
				// DPS slot both resolve to the DPS slot's database, and any other slot uses its
				// own database.
				MultiheadHelper.GetSlotInfoFromBoId(_orderId, out slot, out machineName);
                if ((slot == MultiheadHelper.DPSSlot) || (slot == 0))
                {
                    this.MyBOFactory = new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.DPSSlot));
                }
                else
                {
                    this.MyBOFactory = new BOFactory(MultiheadHelper.GetDatabaseName(slot));
                }

				// This row feeds every order-based handler and the partner check just below it.
				this._BOOrder = (IRow)this.MyBOFactory.GetBO("Order", this._orderId);

				// determine whether order is a partner (PN) order from Order's attribute
				IRow boOrder = this._BOOrder;
				IRowCollectionBase orderAttributes;
				IRow[] orderAttribute;
				string appIDValue;
				orderAttributes = (IRowCollectionBase) boOrder.GetChild("OrderAttributeCollection");
				if (orderAttributes != null)
				{
					// Only the first matching attribute is used. The order counts as a partner
					// order when that value starts with the configured prefix, which defaults to
					// "PN". When the attribute is absent, the partner flag is left as it was.
					orderAttribute = orderAttributes.GetRows( true, "attributeName = 'Net2RetailAppId'" );
					if ( null != orderAttribute && orderAttribute.Length > 0 )
					{
						appIDValue = (string)orderAttribute[0]["attributeValue"];
						this._bNet2RetailPartner = appIDValue.StartsWith(this._partnerProgramAppIDPrefix);
					}
				}

			    try
				{
					// Both barcode switches default to on when the caller does not say otherwise.
					this.IncludeLineItemBarcode = (bool)_blockBuilderData[ BlockBuilderHelper.INCLUDE_LINEITEMBARCODE ];
				}
				catch (Exception) 
				{
					this.IncludeLineItemBarcode = true;
				}

				try
				{
					this.IncludeOrderTotalBarcode = (bool)_blockBuilderData[ BlockBuilderHelper.INCLUDE_ORDERTOTALBARCODE ];
				}
				catch (Exception) 
				{
					this.IncludeOrderTotalBarcode = true;
				}

				try
				{
					// True when this pass prints the secondary receipt of a split order.
					// RetrieveProductDescriptions then prints only the split amount as the order
					// total.
					_printSecondReceipt = (bool)_blockBuilderData["secondary-receipt"];
				}
				catch (Exception)
				{
					_printSecondReceipt = false;
				}

				try
				{
					// A null calculator is allowed here. Every price-related method checks for it
					// and returns empty output or zero.
					_PC = (PricingCalculator)_blockBuilderData[ "pricing-calculator" ];
				}
				catch (Exception)
				{
					_PC = null;
				}
				try
				{
					_SplitProductTotal = (decimal)_blockBuilderData["split-product-total"];
				}
				catch (Exception)
				{
					_SplitProductTotal = 0.0m;
				}
				// Built only after the values above are loaded, from the same data table.
				_bbhelper = new BlockBuilderHelper(_blockBuilderData);

				_inclusiveTaxes = PricingHelper.TaxesInclusive;
				_pricingEnabled = PricingHelper.PricingEnabled;

				_pictureMakerOrderUPC	= Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "pictureMakerOrderUPC", "");
				_feeOrderTotal			= Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "feeOrderTotal", "");

                // To support barcodes which will encode to ITF (Interleaved 2 of 5).              
				_ITF_ORDERTOTAL = ReceiptSettingHelper.ITF_Prefix + Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "ITFOrderTotal", "");
				// When set, and only while the APEX device is enabled, DetermineAllPrefixSubtotals
				// uses the _BTC prefix tables instead of the standard ones.
				useAPEXprefix = Cfg.GetBool ("kpkBlockBuilder\\ProductSummary\\", "UseAPEXPrefix", false);

				_CODE2_PREFIX_AND_PACKAGER_CODE_EAN13		    = Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "CODE2_PREFIX_AND_PACKAGER_CODE_EAN13", "210159");
				_CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_APEX	    = Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_APEX", "210158");
				_CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER	= Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER", "210153");
				_CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER_APEX = Cfg.GetString ("kpkBlockBuilder\\ProductSummary\\", "CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER_APEX", "210155");
				printSeparateProductPrefixBarcodes	= Cfg.GetBool ("kpkBlockBuilder\\ProductSummary\\", "PrintSeparateProductPrefixBarcodes", false);
				bypassOrderTotalBarcodeForOffsiteOrders = Cfg.GetBool ("kpkBlockBuilder\\ProductSummary\\", "BypassOrderTotalBarcodeForOffsiteOrders", false);
				// Resetting this flag lets DetermineAllPrefixSubtotals recompute its groups once
				// for each new receipt.
				prefixSubtotalDetermined = false;
			}
			catch (Exception) { }
		}





		// Handler implementations
		//-------------------

		private ArrayList N2RItemDescriptionHandler(string lineName)
		{
			// Item name and quantity share one line, no unit price is shown, and page breaks may
			// fall inside the item block. Invoice comments follow the items.
			ArrayList lines = RetrieveProductDescriptions(false, false, true);
			lines.AddRange(InvoiceCommentsHandler(null));
			return lines;
		}

		/// <summary>
		/// A priced order gets a separate line for each item name plus a unit price. An unpriced
		/// order gets only the localized notice and no items.
		/// </summary>
		private ArrayList N2RItemDescriptionsHandler(string lineName)
		{
			ArrayList lines = null;
			// price is included if the order is priced
			if (DatabaseOrderAccessor.GetOrderIsPriced(_BOOrder))
			{
				lines = RetrieveProductDescriptions(true, true, false);
			}
			else
			{
				lines = new ArrayList();
				string msg = _mm.GetTextString("Receipt.PriceNotIncluded", _languageInUse);
				lines.AddRange(CreateTextNodes(_textLineAttributes._format, msg));
			}
			return lines;
		}

		/// <summary>
		/// lineName is ignored, which lets the price listings call this handler with null. It
		/// returns nothing when there is no calculator or no comment list. Otherwise it writes a
		/// blank spacer line, then each comment resolved through MediaSupport text lookup, in the
		/// calculator's order.
		/// </summary>
		private ArrayList InvoiceCommentsHandler(string lineName)
		{
			ArrayList lines = new ArrayList();

			if (_PC == null)
				return lines;

			if (_PC.InvoiceComments != null)
			{
				if (_useLineFormatter)
					lines.AddRange(this.CreateTextNodes(_textLineAttributes._format, ""));
				else
					lines.Add("");

				string invoice;
				foreach ( object obj in _PC.InvoiceComments )
				{
					invoice = MediaSupport.Instance.GetTextString((string)obj);
					if (_useLineFormatter)
						lines.AddRange(this.CreateTextNodes(_textLineAttributes._format, invoice));
					else
						lines.Add(invoice);
				}
			}
			return lines;
		}


		/// <summary>
		/// If reading the customer throws, the name stays null and no line is printed. When the
		/// lookup succeeds, the name is cut to its first 11 characters and uppercased, so a
		/// 15-character surname keeps its first 11 characters only.
		/// </summary>
		private ArrayList N2RLastNameHeaderHandler(string lineName)
		{


			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String customerLastName = null;

			IRow BOCustomer = null;

			try
			{
				BOCustomer = (IRow)_BOOrder.GetChild("customer"); 
				customerLastName = BlockBuilderHelper.SafeGetString(BOCustomer, "lastName", "");
			}
			catch (Exception) { }

			if ( customerLastName != null )
			{
				if ( customerLastName.Length > 11 )
					customerLastName = customerLastName.Substring(0,11);
				customerLastName = customerLastName.ToUpper();

				nodes = this.CreateTextNodes(_textLineAttributes._format, customerLastName); 

				lines.AddRange(nodes);


			}
			return lines;
		}

		/// <summary>
		/// Prints "last;first" joined by a semicolon. If the customer lookup fails, an empty line
		/// is still produced from the initial empty string.
		/// </summary>
		private ArrayList N2RFullNameHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String customerLastName = null;
			String customerFirstName = null;

			String fullVendorName = "";

			IRow BOCustomer = null; 

			try
			{
				BOCustomer = (IRow)_BOOrder.GetChild("customer"); 
				customerLastName = BlockBuilderHelper.SafeGetString(BOCustomer, "lastName", "");
				customerFirstName = BlockBuilderHelper.SafeGetString(BOCustomer, "firstName", "");
				fullVendorName = customerLastName + ";" + customerFirstName;
			}
			catch (Exception)	{}

			nodes = this.CreateTextNodes(_textLineAttributes._format, fullVendorName); 
			lines.AddRange(nodes);


			return lines;
		}

		/// <summary>
		/// The name line is always emitted, empty on failure. The phone line appears only when the
		/// phone read completed, because a failure before that point leaves customerPhone1 null.
		/// </summary>
		private ArrayList N2RCustomerDataHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String customerLastName = null;
			String customerFirstName = null;
			String customerPhone1 = null;

			String fullCustomerName = "";

			IRow BOCustomer = null; 

			try
			{
				BOCustomer = (IRow)_BOOrder.GetChild("customer"); 
				customerLastName = BlockBuilderHelper.SafeGetString(BOCustomer, "lastName", "");
				customerFirstName = BlockBuilderHelper.SafeGetString(BOCustomer, "firstName", "");
				customerPhone1 = BlockBuilderHelper.SafeGetString(BOCustomer, "phone1", "");

				fullCustomerName = customerLastName + ";" + customerFirstName;
			}
			catch (Exception) {}


			nodes = this.CreateTextNodes(_textLineAttributes._format, fullCustomerName); 
			lines.AddRange(nodes);

			if ( customerPhone1 != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, customerPhone1); 
				lines.AddRange(nodes);
			}

			return lines;
		}




		/// <summary>
		/// ToString on the column value runs inside the try, so a missing column or failed order
		/// read leaves orderNumber null and the labelled line is skipped.
		/// </summary>
		private ArrayList OrderNumberHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String orderNumber = null; 

			try
			{
				orderNumber = _BOOrder["ordernumber"].ToString(); 
			}
			catch (System.Exception) { }
            

			if ( orderNumber != null )
			{
				String orderNumberLabel = _mm.GetTextString("Receipt.Crib.VendorOrderNumber", _languageInUse);
				nodes = this.CreateTextNodes(_textLineAttributes._format, orderNumberLabel + " " + orderNumber); 
				lines.AddRange(nodes);

				
			}

			return lines;
		}
		/// <summary>
		/// Prints the bare external order number with no label, or nothing when it cannot be read.
		/// </summary>
		private ArrayList ExternalOrderNumberHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String webOrderNumber = null; 

			try
			{
				webOrderNumber = _BOOrder["ExternalOrderNumber"].ToString(); 
			}
			catch (System.Exception) { }
            

			if ( webOrderNumber != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, webOrderNumber);
				lines.AddRange(nodes);


			}

			return lines;
		}

		/// <summary>
		/// The three reads run in order in one try, so a failure on customerid leaves both numbers
		/// null. In that case only the consumer line is printed, with an empty ID. The consumer
		/// line is printed in every case, while the other two lines depend on their reads.
		/// </summary>
		private ArrayList OrderIDsHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 

			String customerID = "";
			String webOrderNumber = null; 
			String orderNumber = null; 
			String vendorOrderNumberLabel;

			try
			{
				customerID = _BOOrder["customerid"].ToString();
				webOrderNumber = _BOOrder["ExternalOrderNumber"].ToString(); 
				orderNumber = _BOOrder["ordernumber"].ToString(); 
			}
			catch (System.Exception) { }
            

			if ( webOrderNumber != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, webOrderNumber);
				lines.AddRange(nodes);
			}

			String consumerIDLabel = _mm.GetTextString("Receipt.Crib.ConsumerID", _languageInUse);
			nodes = this.CreateTextNodes(_textLineAttributes._format,  consumerIDLabel + " " + customerID); 
			lines.AddRange(nodes);

			if ( orderNumber != null )
			{
				vendorOrderNumberLabel = _mm.GetTextString("Receipt.Crib.VendorOrderNumber", _languageInUse);
				nodes = this.CreateTextNodes(_textLineAttributes._format, vendorOrderNumberLabel + " " + orderNumber); 
				lines.AddRange(nodes);
			}


			return lines;
		}

		/// <summary>
		/// SafeGetString is given a null default, so a missing NetBrand value prints nothing rather
		/// than an empty line.
		/// </summary>
		private ArrayList N2RNetBrandOnlyHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 
			String orderNetBrand = null; 

			try
			{
				orderNetBrand = BlockBuilderHelper.SafeGetString(_BOOrder, "NetBrand", null); 
			}
			catch (System.Exception) { }
            

			if ( orderNetBrand != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, orderNetBrand);
				lines.AddRange(nodes);
			}

			return lines;
		}
		/// <summary>
		/// NetReprint must read as a Boolean true to print the reprint notice. A failed read or
		/// cast leaves it false.
		/// </summary>
		private ArrayList N2RNetReprintHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 
			Boolean netReprint = false; 

			try
			{
				netReprint = (Boolean)_BOOrder["NetReprint"]; 
			}
			catch (System.Exception) { }
            

			if ( netReprint == true )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, _mm.GetTextString("N2R.Receipt.Reprint", _languageInUse));
				lines.AddRange(nodes);
			}

			return lines;
		}
		/// <summary>
		/// Only the presence of a parent order id matters here. The id itself is not printed,
		/// unlike in N2RNetBrandHandler.
		/// </summary>
		private ArrayList N2RSplitOrderHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 
			String netPartnerParentOrderID = null; 

			try
			{
				netPartnerParentOrderID = BlockBuilderHelper.SafeGetString(_BOOrder, "NetPartnerParentOrderID", null); 
			}
			catch (System.Exception) { }
            

			if ( netPartnerParentOrderID != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, _mm.GetTextString("N2R.Receipt.SplitOrder", _languageInUse));
				lines.AddRange(nodes);
			}

			return lines;
		}

		/// <summary>
		/// Brand, client, parent id, reprint flag and input source are read in that order in one
		/// try, so a failure stops the later reads. The lines print in this order: brand, input
		/// source with client, split notice with parent id, and reprint notice.
		/// </summary>
		private ArrayList N2RNetBrandHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 
			Boolean netReprint = false; 
			int iInputSource = 0;
			string netBrand = null;
			string strOriginatingClient = null;
			string netPartnerParentOrderID = null;
			string sInputSource = null;

			try
			{
				netBrand = BlockBuilderHelper.SafeGetString(_BOOrder, "NetBrand", null); 
				strOriginatingClient = BlockBuilderHelper.SafeGetString(_BOOrder, "originatingclient", null);
				netPartnerParentOrderID = BlockBuilderHelper.SafeGetString(_BOOrder, "NetPartnerParentOrderID", null); 
				netReprint = (Boolean)_BOOrder["NetReprint"]; 
				iInputSource = (int)_BOOrder["inputsource"];
			}
			catch (System.Exception) { }
            

			if ( netBrand != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, netBrand);
				lines.AddRange(nodes);
			}

			if (strOriginatingClient != null)
			{
				// The numeric input source is the configuration key, with "none" as the fallback
				// value. The result is then used as a text id for MediaSupport, and the client is
				// appended after a comma with no space.
				sInputSource = Cfg.GetString("N2RReceipt\\InputSource", iInputSource.ToString(), "none");
				sInputSource = MediaSupport.Instance.GetTextString(sInputSource); 
				
				sInputSource = sInputSource + "," + strOriginatingClient;
				nodes = this.CreateTextNodes(_textLineAttributes._format, sInputSource);
				lines.AddRange(nodes);
			}

			if ( netPartnerParentOrderID != null )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, _mm.GetTextString("N2R.Receipt.SplitOrder", _languageInUse) + " " + netPartnerParentOrderID);
				lines.AddRange(nodes);
			}



			if ( netReprint == true )
			{
				nodes = this.CreateTextNodes(_textLineAttributes._format, _mm.GetTextString("N2R.Receipt.Reprint", _languageInUse));
				lines.AddRange(nodes);
			}

			return lines;
		}
		private ArrayList N2RPaymentHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			TextLineNode[] nodes = null; 
			string paymentMethod = ""; 

			try
			{
				paymentMethod = _BOOrder["PaymentMethod"].ToString(); 
			}
			catch (System.Exception) { }

			string paymentMethodLabel = _mm.GetTextString("Receipt.N2R.PaymentMethod", _languageInUse);
			nodes = this.CreateTextNodes(_textLineAttributes._format, paymentMethodLabel + " " + paymentMethod); 
			lines.AddRange(nodes);
          
			return lines;
		}


		/// <summary>
		/// The on-screen variant closes the block with a row of asterisks.
		/// </summary>
		private ArrayList N2RInstructionsHandler(string lineName)
		{
			return N2RInstructions_Internal(lineName, true);

		}

		/// <summary>
		/// The print variant omits the closing asterisk row.
		/// </summary>
		private ArrayList N2RPrintInstructionsHandler(string lineName)
		{
			return N2RInstructions_Internal(lineName, false);
		}

		/// <summary>
		/// Nothing is emitted unless the finishing-instructions setting is on and the order returns
		/// a non-null list. The heading uses a fixed 48-column format string rather than the
		/// template's format, and each instruction is indented by three spaces.
		/// </summary>
		private ArrayList N2RInstructions_Internal(string lineName, bool addSeparator)
		{
			ArrayList lines = new ArrayList();

			if ( Net2RetailSettingsHelper.PrintFinishingInstructions )
			{
				ArrayList FinishingInstructions = BlockBuilderHelper.BOFinishingInstructions(_BOOrder);
				if ( FinishingInstructions != null )
				{
					TextLineNode[] nodes = null;
					string fullFinishingInstructionsLabel = _mm.GetTextString("Receipt.N2R.FinishingInstructions", _languageInUse);
					nodes = this.CreateTextNodes("{0,48C}", fullFinishingInstructionsLabel); 
					lines.AddRange(nodes);

					for (int i=0; i < FinishingInstructions.Count; i++)
					{
						nodes = this.CreateTextNodes(_textLineAttributes._format, "   " + (string)FinishingInstructions[i]); 
						lines.AddRange(nodes);
					}

					if ( addSeparator )
					{
						string lineEnd = "************************************************"; 
						nodes = this.CreateTextNodes(_textLineAttributes._format, lineEnd); 
						lines.AddRange(nodes);
					}
				}
			}
	
			return lines;
		}

		private ArrayList N2ROrderTotalBarcodeHandler(string lineName)
		{
			ArrayList lines = new ArrayList();

			return lines;
		}



		/// <summary>
		/// Fills prefixAndAmount with one total per barcode prefix group. It also sets OrderTotal,
		/// from the ORDER_TOTAL line when the order-total barcode includes taxes and from
		/// ORDER_SUBTOTAL otherwise, and sets OtherProductTotal to that amount minus the split
		/// total. On an exception the error is logged and the flag stays false, so the next call
		/// tries again.
		/// </summary>
		override protected void DetermineAllPrefixSubtotals()
		{
			if (_PC == null)
				return;

			eLineType prefixType = eLineType.ORDER_TOTAL;
			string name = "";
			string description = "";
			string barcode = "";
			int quantity = 0;
			decimal unitPrice = 0;
			decimal discountAmount = 0;
			decimal finalAmount = 0;

			try
			{
				//Only determine subtotals once
				if (!prefixSubtotalDetermined)
				{
					if (!ReceiptSettingHelper.IncludeTaxesInOrderTotalBarcode)
					{
						prefixType = eLineType.ORDER_SUBTOTAL;
					}
					_PC.GetLineItem(prefixType, 0, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount);
					this.OrderTotal = finalAmount;
					OtherProductTotal = this.OrderTotal - _SplitProductTotal;

					// Cleared before refilling because Add below would reject a prefix already
					// present from an earlier run.
					prefixAndAmount.Clear();

					//Collect unique barcode prefixes
					Hashtable useprefixtable = _bNet2RetailPartner ? priceableitemToPrefixPartner : priceableitemToPrefix;				    
					// The table maps each priceable item key to a prefix. The partner flag chooses
					// the partner table, and the APEX setting switches to the _BTC variant of the
					// chosen table.
					if (useAPEXprefix && EnablerManager.IsDeviceEnabled("APEX")) // apex prefix
					{
						useprefixtable = _bNet2RetailPartner ? priceableitemToPrefixPartner_BTC : priceableitemToPrefix_BTC;
					}

					// Hashtable key order is not fixed, so the order of the groups follows
					// enumeration order. For example, {A→X, B→Y, C→X} yields groups X and Y, with
					// X covering items A and C.
					List<string> uniqueprefix = new List<string>();
					foreach (String pikey in useprefixtable.Keys)
					{
						if ( !uniqueprefix.Contains(useprefixtable[pikey].ToString()) )
						{
							 uniqueprefix.Add(useprefixtable[pikey].ToString());
						}
					}

                    foreach (string prefixname in uniqueprefix)
                    {
                        
                        List<string> priceableitems = new List<string>();
                        foreach (string pikey in useprefixtable.Keys)
                        {
                            if ( useprefixtable[pikey].ToString().Equals(prefixname) )
                            {
                                priceableitems.Add(pikey);
                            }
                        }
                        
                        decimal productTotal = 0;
                        PricingCalculator PC;
                        DatabaseOrderAccessor order;

                        // A separate calculator in units mode with tax switched off prices only
                        // this group's items. That gives a pre-tax product amount for each prefix
                        // without touching the receipt's own calculator.
                        PC = new PricingCalculator();
                        PC.CurrencyMode = eCurrencyMode.UNITS;
                        PC.DoNotTaxWhenCurrencyModeIsUnits = true;
                        PC.DecimalPlaces = 2;
                        PC.PricesIncludeTax = false;
                        PC.TaxEverything = false;
                        order = new DatabaseOrderAccessor();
						order.InitFromOrder(this._orderId, eProductStage.Production,
							eFilterType.Unfilteredbyselectbyvalues, priceableitems);

                        PC.InitFromOrder( order );

                        long pcount = PC.GetNumLineItems(eLineType.PRODUCT);

						//Calculate total cost for all products in prefix group
                        for (int i = 0; i < pcount; i++)
                        {
	                        PC.GetLineItem(eLineType.PRODUCT, i, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount);
	                        // Lines with both a zero unit price and a zero discount are left out,
	                        // the same rule N2RTotalPrintsHandler uses when counting prints.
	                        if ( 0m != discountAmount || 0m != unitPrice)
	                        {		                     
	                            productTotal += finalAmount;
	                        }
                        }

						prefixAndAmount.Add(prefixname, productTotal);
                    }

					prefixSubtotalDetermined = true;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while determining amount due for products with custom barcode prefixes. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// Produces output only on the last page. It sums the quantities of product lines that
		/// carry a price or a discount. For example, 3 prints at a nonzero price plus 2 free prints
		/// with no discount gives a count of 3.
		/// </summary>
		private ArrayList N2RTotalPrintsHandler(string lineName)
		{
			string name = "";
			string description = "";
			string barcode = "";
			int quantity = 0;
			decimal unitPrice = 0m;
			decimal discountAmount = 0m;
			decimal finalAmount = 0m;
			
			ArrayList lines = new ArrayList();




			if (_PC == null)
				return lines;

			if ( _currentPage == _numberOfPages )
			{
				int numPrints = 0;
				long numProducts = _PC.GetNumLineItems(eLineType.PRODUCT);
				int i;

				for (i = 0; i < numProducts; ++i)
				{
					_PC.GetLineItem(eLineType.PRODUCT, i, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount);
					if (discountAmount != 0m || unitPrice != 0m)
					{
						numPrints += quantity;
					}
				}


					string numItemsLabel = _mm.GetTextString("Receipt.NumItems", _languageInUse);
					TextLineNode[] nodes = null;
					nodes = this.CreateTextNodes(_textLineAttributes._format, numItemsLabel + " " + numPrints);
					lines.AddRange(nodes);

			}
			return lines;
		}
		/// <summary>
		/// The 48 asterisks match PRINTERWIDTH, so the separator spans a full thermal line.
		/// </summary>
		private ArrayList CribSeparatorHandler(string lineName)
		{
			ArrayList lines = new ArrayList();
			string lineEnd = "************************************************"; 
			TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, lineEnd); 
			lines.AddRange(nodes);

			return lines;
		}

		/// <summary>
		/// print special "INCOMPLETE ORDER" strgin for X-of-Y offsite orders
		/// </summary>
		/// <param name="lineName"></param>
		/// <returns></returns>
		private ArrayList IncompleteOrderHandler(string lineName)
		{
			// Only the exact string "true" under "completed-order" marks the order as complete. A
			// missing key or a non-string value falls into the catch and keeps the incomplete
			// notice.
			bool completeOrder = false; //assume incomplete order
			ArrayList lines = new ArrayList();
			try 
			{
				// a complete order is when _all_ the itens in a receipt are fulfilled
				string strCompleteOrder = (string)_blockBuilderData["completed-order"];
				if (null != strCompleteOrder && strCompleteOrder.Equals("true"))
				{
					completeOrder = true;
				}				
			}
			catch{}
			if (!completeOrder)
			{
			    // the string below is really important since it tells the user the order was not fulfilled completely
			    string completeOrderLabel = _mm.GetTextString("Receipt.NotCompletelyFulfilledOrder", _languageInUse);
				TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, completeOrderLabel); 
				lines.AddRange(nodes);
			}
			return lines;
		}
		/// <summary>
		/// print special "CustomerOrStoreCopy" strgin for order
		/// </summary>
		/// <param name="lineName"></param>
		/// <returns></returns>
		private ArrayList CustomerOrStoreCopyHandler(string lineName)
		{
			// Uses the same "completed-order" test as IncompleteOrderHandler. For an incomplete
			// order printed as two copies, copy index 0 is labelled the store copy and index 1 the
			// customer copy. With any other number of copies, every copy gets the customer label.
			string strCompleteOrder = null;
			bool completeOrder = false; //assume incomplete order
			string customerOrStoreString = null;
			TextLineNode[] nodes = null;
			ArrayList lines = null;
			try 
			{
				// a complete order is when _all_ the itens in a receipt are fulfilled
				strCompleteOrder = (string)_blockBuilderData["completed-order"];
				if (null != strCompleteOrder && strCompleteOrder.Equals("true"))
				{
					completeOrder = true;
				}				
			}
			catch{}
			if (completeOrder)
			{
                customerOrStoreString = _mm.GetTextString("Receipt.CompletedOrderCopy", _languageInUse);
				nodes = this.CreateTextNodes(_textLineAttributes._format, "*" + customerOrStoreString + "*");
				lines = new ArrayList();
				lines.AddRange(nodes);
			}
			else
			{
				if (_currentCopy == 0 && _numberOfCopies == 2) //store copy
				{                    					
					customerOrStoreString = _mm.GetTextString("Receipt.StoreCopy", _languageInUse);
				}
				else //customer copy
				{					
					customerOrStoreString = _mm.GetTextString("Receipt.CustCopy", _languageInUse);
				}	
				
				nodes = this.CreateTextNodes(_textLineAttributes._format, "*" + customerOrStoreString + "*");
				lines = new ArrayList();
				lines.AddRange(nodes);
			}
			return lines;
		}



		/// <summary>
		/// The listing is built in this order: product block, a blank line, gift-card and
		/// other-charge blocks, an optional subtotal, each order fee, a combined tax line and
		/// finally the order total. With no calculator it returns an empty list.
		/// </summary>
		private ArrayList RetrieveProductDescriptions(bool separateLineForItemName, bool includeUnitPrice, bool allowPricingPageBreak)
		{
			ArrayList lines = new ArrayList();

			if (_PC == null)
				return lines;
			string currencyName = Cfg.GetString ("PricingSettingsValues", "Currency", "dollars");
			bool hasPricing = false;

			//get PRODUCT, GIFT_CARD, and OTHER LINE ITEMS
			//don't need to worry about order fee, order tax, or payment
			long numProducts = this.GetPriceBlock(lines, currencyName, eLineType.PRODUCT, separateLineForItemName, true, includeUnitPrice, allowPricingPageBreak, ref hasPricing);
			if (_useLineFormatter)
			{
				lines.AddRange(CreateTextNodes(_textLineAttributes._format, " "));
			}
			else
			{
				lines.Add("");
			}
			// Quantities and unit prices appear on gift-card and other lines only when unit prices
			// are requested, whereas products always show their quantity.
			bool includeQty = includeUnitPrice;
			long numCharges = this.GetPriceBlock(lines, currencyName, eLineType.GIFT_CARD, separateLineForItemName, includeQty, includeUnitPrice, allowPricingPageBreak, ref hasPricing);
			this.GetPriceBlock(lines, currencyName, eLineType.OTHER, separateLineForItemName, includeQty, includeUnitPrice, allowPricingPageBreak, ref hasPricing);


			// ORDER TOTAL
			decimal orderTotal = GetOrderTotal();

			long fees = _PC.GetNumLineItems( eLineType.ORDER_FEE );

			// ORDER SUBTOTAL
			if ( hasPricing && numProducts > 1 || numCharges > 1 )
			{
				decimal subtotal = GetOrderSubTotal();
				if ( subtotal >= 0 )
				{
					// only print this if we have something different from the order total. This will be equal in a 1 item order with no fee and no tax
					// And we only print it either if it's the only thing printed (i.e. cribs) or if there is something different from it
					// this is becuase we would not be printing it anywhere else in the order, becuase we didn't include order total in this string
					if ( subtotal != orderTotal || fees > 0 )
					{
						string label = MediaSupport.Instance.GetTextString( "Receipt.Subtotal" );
						string price = null;
						price = PricingHelper.FormatAmount( subtotal, currencyName, "FormatString" );
						string line = label + " " + price;
						line = line.PadLeft( _lineWidth );
						if (_useLineFormatter)
						{
							lines.AddRange(this.CreateTextNodes( _textLineAttributes._format, line ));
							lines.AddRange(this.CreateTextNodes( _textLineAttributes._format, "" ));
						}
						else
						{
							lines.Add(line);
							//blank between
							lines.Add("");
						}
					}
				}
			}

			// we print order fees individually, not accumulated
			string name = "", description = "", barcode = "";
			int quantity = 0;
			decimal unitPrice = 0m, discountAmount = 0m, finalAmount = 0m;

			// Fee lines with a positive unit price get a percentage text before the amount. For
			// example, a unit price of 0.0825 becomes 8.2500, and trimming zeros gives "8.25% -".
			// A unit price of 0.05 becomes 5.00, trims to "5.", and then loses the dot to give "5%
			// -".
			for ( int i = 0; i < fees; ++i )
			{
				_PC.GetLineItem(eLineType.ORDER_FEE, i, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
				if ( finalAmount >= 0 )
				{
					string taxText = null;
					if (unitPrice > 0m)
					{
						taxText = (unitPrice * 100m).ToString();
						taxText = taxText.Trim(new char[]{'0'});
						if ( taxText.LastIndexOf('.')==taxText.Length-1 )
							taxText = taxText.TrimEnd(new char[]{'.'});

						taxText += "% -";
					}
					string price = null;
					price = PricingHelper.FormatAmount( finalAmount, currencyName, "FormatString" );
					string line = description + " " + ((unitPrice > 0m)? taxText + " ": "") + price;
					line = line.PadLeft( _lineWidth );
					if (_useLineFormatter)
					{
						lines.AddRange(this.CreateTextNodes( _textLineAttributes._format, line ));
					}
					else
					{
						lines.Add(line);
					}
				}
			}

			// ORDER TAXES
			// we print taxes a bit differently than the other lines, in that we print only the final tax amount,
			// where other places may print the total tax on top of a discounted (by coupon) price as well as
			// the final tax (eLineType.TAX).
			if (fees > 1)
			{
				long numTaxes = _PC.GetNumLineItems( eLineType.TAX );
				if ( numTaxes > 0)
				{
					_PC.GetLineItem(eLineType.TAX, 0, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
					//Do not show taxes on receipt if taxable amount is 0. 
					if( finalAmount > 0m )
					{
						string label = MediaSupport.Instance.GetTextString( "Pricing.Taxes" );
						string price = null;
						price = PricingHelper.FormatAmount( finalAmount, currencyName, "FormatString" );
						string line = label + " " + price;
						line = line.PadLeft( _lineWidth );
						if (_useLineFormatter)
						{
							lines.AddRange(this.CreateTextNodes( _textLineAttributes._format, line ));
						}
						else
						{
							lines.Add(line);
						}
					}
				}
			}

			// the payment method is printed lower, but the order total is above because we want it to show that
			// the product summary is complete
			if ( orderTotal >= 0 )
			{
				// print barcode and base "order total" on bigger barcodes first, if necessary
				if ( printSeparateProductPrefixBarcodes &&
					ReceiptSettingHelper.BarcodePrintEnabled == true && 
					ReceiptSettingHelper.OrderTotalEnabled == true && 
					IncludeOrderTotalBarcode == true &&
					_isSample == false && 
					_pricingEnabled == true &&
					!SkipOrderTotalBarcodeForOffsite())
				{
					// Fills the prefix groups before the split adjustment below. Then the
					// secondary receipt shows only the split amount, and the first receipt shows
					// the rest. For example, a total of 30.00 with a split of 12.00 prints 18.00
					// on the first receipt and 12.00 on the second.
					DetermineAllPrefixSubtotals();
				   	orderTotal = (_printSecondReceipt == true) ? _SplitProductTotal : orderTotal - _SplitProductTotal;					
				}
				
				// Checked again because subtracting the split amount can make the total negative,
				// and then no total line is printed.
				if ( orderTotal >= 0 )
				{
				string label = MediaSupport.Instance.GetTextString( "Common.OrderTotal" );
				string price = null;
				price = PricingHelper.FormatAmount( orderTotal, currencyName, "FormatString" );
				string line = label + " " + price;
				line = line.PadLeft( _lineWidth );
				if (_useLineFormatter)
				{
					lines.AddRange(this.CreateTextNodes( _textLineAttributes._format, line ));
				}
				else
				{
					lines.Add(line);
				}
				}
			}
			return lines;
		}


		/// <summary>
		/// Appends one block per line item of lineType and returns the item count, including items
		/// whose description is "UNKNOWN", which are skipped. hasPricing becomes true once any item
		/// has a nonzero final amount, and an item with a zero amount is printed without any price.
		/// </summary>
		private long GetPriceBlock(ArrayList lines, string currencyName, eLineType lineType, bool separateLineForItemName, bool includeQty, bool includeUnitPrice, bool allowPricingPageBreak, ref bool hasPricing)
		{
			if (_PC == null)
				return 0;

			string name = "", description = "", barcode = "";
			int quantity = 0;
			decimal unitPrice = 0m, discountAmount = 0m, finalAmount = 0m;

			long numItems = _PC.GetNumLineItems( lineType );
			for ( int i = 0; i < numItems; ++i )
			{
				int startLineCount = lines.Count;

				_PC.GetLineItem(lineType, i, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
				if (!description.Equals("UNKNOWN"))
				{
					// print name alone on the first line if needed, then quantity and name on subsequent lines
					string line;
					if ( separateLineForItemName )
					{
						if (_useLineFormatter)
						{
							lines.AddRange(this.CreateTextNodes(_textLineAttributes._format, description));
						}
						else
						{
							lines.Add(description);
						}
						// With the name on its own line, the following line holds only the
						// quantity, the unit price and the total.
						line = ( includeQty ) ? "(" + quantity + ") " : "";
					}
					else
					{
						line = (( includeQty ) ? "(" + quantity + ") " : "") + description;
					}


					// if the order isn't priced, we're just showing things (crib view) and don't need to show price
					// alternatively, if there was no price for this item, we can't show any sort of price
					string unitAndLineTotal = null;
					if ( finalAmount != 0 )
					{
						hasPricing = true;

						unitAndLineTotal = PricingHelper.FormatAmount( finalAmount, currencyName, "FormatString" );

						// units hold a price, lineTotal if quantity * unit price, but can have discounts applied so we let the calculator price
						// if not, don't print unit, print only line total
						if ( includeUnitPrice )
						{	
							string unitPriceText = PricingHelper.FormatAmount( unitPrice, currencyName, "FormatString" );
							unitPriceText = "@" + unitPriceText;
							line = line + " " + unitPriceText;
						}

						// if we want to include quantity, we align the line total right, to the right of qty and name
						// if not, we just don't need to do as much aligning
						int maxLength = _lineWidth;
						if ( includeQty ) 
						{
							maxLength -= unitAndLineTotal.Length;
							line = line.PadRight( maxLength ) + unitAndLineTotal;
						}
						else
						{
							line = (line + unitAndLineTotal).PadLeft( maxLength );
						}
					}
					if (_useLineFormatter)
					{
						lines.AddRange(this.CreateTextNodes(_textLineAttributes._format, line));
					}
					else
					{
						lines.Add(line);
					}

					// add line item barcode, if applicable
					AddLineItemBarCode(lineType, lines, i);
					for ( int j = startLineCount; j < lines.Count-1; ++j ) //-1 to eliminate last dead string element
					{
						((LineNodeBase)lines[j]).AllowPageBreak = allowPricingPageBreak;
					}						
				}
			}	
			return numItems;
		}


		/// <summary>
		/// Runs only when barcode printing, line-item barcodes and this receipt's line-item switch
		/// are all on. It reads the item at lineItemIndex again and builds a PricingLineItem from
		/// it. Any exception is swallowed, so the item simply prints without a barcode.
		/// </summary>
		private void AddLineItemBarCode(eLineType lineType, ArrayList lines, int lineItemIndex)
		{
			if (_PC == null)
				return;

			string name = "", description = "", barcode = "";
			int quantity = 0;
			decimal unitPrice = 0m, discountAmount = 0m, finalAmount = 0m;
			if (
				ReceiptSettingHelper.BarcodePrintEnabled &&
				ReceiptSettingHelper.LineItemEnabled &&
				IncludeLineItemBarcode
				)
			{
				try
				{
					_PC.GetLineItem(lineType, lineItemIndex, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
					PricingLineItem pli = new PricingLineItem( (PricingLineItem.LineType)((int)eLineType.PRODUCT), description, description, name, quantity, finalAmount, barcode, discountAmount, unitPrice );
					LineNodeBase[] barcodeNodes = CreateLineItemBarcode(pli);
					if (barcodeNodes != null)
					{
						for (int i=0; i < barcodeNodes.Length; ++i)
						{
							lines.Add(barcodeNodes[i]);
						}
					}
				}
				catch { }
			}
		}


		/// <summary>
		/// Returns the first ORDER_SUBTOTAL amount, or 0 when there is no calculator or no such
		/// line.
		/// </summary>
		private decimal GetOrderSubTotal()
		{
			if (_PC == null)
				return 0;

			decimal subtotal = 0;
			long numSubtotals = _PC.GetNumLineItems( eLineType.ORDER_SUBTOTAL );
			if ( numSubtotals > 0 )
			{
				string name = "", description = "", barcode = "";
				int quantity = 0;
				decimal unitPrice = 0m, discountAmount = 0m, finalAmount = 0m;
				_PC.GetLineItem(eLineType.ORDER_SUBTOTAL, 0, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
				subtotal = finalAmount;
			}
			return subtotal;
		}


		/// <summary>
		/// Returns the first ORDER_TOTAL amount, or 0 when there is no calculator or no such line.
		/// A zero still passes the &gt;= 0 checks in RetrieveProductDescriptions, so a zero total
		/// line is printed.
		/// </summary>
		private decimal GetOrderTotal()
		{
			if (_PC == null)
				return 0;

			decimal orderTotal = 0;
			long numTotals = _PC.GetNumLineItems( eLineType.ORDER_TOTAL );
			if ( numTotals > 0 )
			{
				string name = "", description = "", barcode = "";
				int quantity = 0;
				decimal unitPrice = 0m, discountAmount = 0m, finalAmount = 0m;
				_PC.GetLineItem(eLineType.ORDER_TOTAL, 0, out name, out description, out barcode, out quantity, out unitPrice, out discountAmount, out finalAmount );
				orderTotal = finalAmount;
			}
			return orderTotal;
		}
	}
}
