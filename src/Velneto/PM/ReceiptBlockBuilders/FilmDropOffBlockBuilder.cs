/*
 * Builds the film drop-off receipt lines: a localized title, customer name, address and contact
 * lines taken from the cart's customer attributes, estimated-delivery lines and tracking barcodes.
 * DoBeginComposeReceipt reads the block-builder data once into shared fields: the helper, the
 * cart, a PCM-order flag and a sample flag. Every handler relies on those fields, so it must run
 * before any handler. On a sample receipt every handler returns null. The PCM flag picks the
 * barcode: a UPC-A when no PCM order ID is present, otherwise a Codabar plus the same number
 * printed as text.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ReceiptBlockBuilders
{
	/// <summary>
	/// Summary description for FilmDropOffBlockBuilder.
	/// </summary>
	public class FilmDropOffBlockBuilder : KioskBlockBuilder 
	{
		#region Attribute Strings
		/// <summary>
		/// These line names also serve as comparison keys. The full-name and street handlers match
		/// the incoming lineName against them case-insensitively to pick a format or an address
		/// field.
		/// </summary>
		private const string _CUSTOMER_FULL_NAME = "CustomerFullName";
		private const string _CUSTOMER_FULL_NAME_LAST_FIRST = "CustomerFullNameLastFirst";
		private const string _CUSTOMER_STREET1 = "CustomerStreet1";
		private const string _CUSTOMER_STREET2 = "CustomerStreet2";
		private const string _CUSTOMER_CITY = "CustomerCity";
		private const string _CUSTOMER_REGION = "CustomerRegion";
		private const string _CUSTOMER_POSTAL_CODE = "CustomerPostalCode";
		private const string _CUSTOMER_CITY_REGION_PC = "CustomerCityRegionPC";
		#endregion Attribute Strings
		/// <summary>
		/// Built over the block-builder data at the start of each receipt. The barcode handlers ask
		/// it whether the order holds lab products.
		/// </summary>
		private BlockBuilderHelper _bbhelper;
		private bool _isSample;
		private IShoppingCart _cart;
		/// <summary>
		/// True only when the block-builder data contains the PCM order ID key.
		/// TrackingBarcodeLineHandler prints only when this is false, and the two PCM handlers
		/// print only when it is true.
		/// </summary>
		private bool _pcmOrderExists;

		private IMediaSupport _mm = MediaSupport.Instance;

		public FilmDropOffBlockBuilder()
		{
		}
		
		protected override void DoBeginComposeReceipt()
		{
			try
			{
				_bbhelper = new BlockBuilderHelper(_blockBuilderData);
                // If this cast throws, _cart is set to null. The customer handlers then throw on
                // first access and return an empty list.
                _cart = (IShoppingCart)_blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];
			}
			catch (Exception)
			{
				_cart = null;
			}

			try
			{
				_pcmOrderExists = false;
				if (_blockBuilderData.Contains(BlockBuilderHelper.PCM_ORDERID))
				{
					_pcmOrderExists = true;
				}
			}
			catch
			{
				_pcmOrderExists = false;
			}
			
			try
			{
				// Unboxing a missing (null) entry or a value that is not a bool throws, and that
				// case counts as not a sample.
				_isSample = (bool)_blockBuilderData[BlockBuilderHelper.SAMPLE_RECEIPT];
			}
			catch (Exception)
			{
				_isSample = false;
			}
		}

		protected override void AddLineHandlers()
		{
			base.AddLineHandlers();

			_lineHandlerDelegates.Add("FilmDropOffTitle", new LineHandlerDelegate(TitleLineHandler));

			_lineHandlerDelegates.Add("CustomerName", new LineHandlerDelegate(this.CustomerNameLineHandler));
			_lineHandlerDelegates.Add("CustomerPhone", new LineHandlerDelegate(this.CustomerPhoneLineHandler));
			_lineHandlerDelegates.Add("CustomerEmail", new LineHandlerDelegate(this.CustomerEmailLineHandler));

			_lineHandlerDelegates.Add("EstimatedDelivery", new LineHandlerDelegate(this.EstimatedDeliveryLineHandler));
			_lineHandlerDelegates.Add("EstimatedDeliveryTime", new LineHandlerDelegate(this.EstimatedDeliveryTimeLineHandler));

			_lineHandlerDelegates.Add("TrackingBarcode", new LineHandlerDelegate(this.TrackingBarcodeLineHandler));

			// Both full-name line names share one handler, and both street line names share
			// another. Those handlers read lineName to decide the order of the name or which
			// address field to use.
			_lineHandlerDelegates.Add(_CUSTOMER_FULL_NAME, new LineHandlerDelegate(CustomerFullNameLineHandler));
			_lineHandlerDelegates.Add(_CUSTOMER_FULL_NAME_LAST_FIRST, new LineHandlerDelegate(CustomerFullNameLineHandler));
			_lineHandlerDelegates.Add(_CUSTOMER_STREET1, new LineHandlerDelegate(CustomerStreetLineHandler));
			_lineHandlerDelegates.Add(_CUSTOMER_STREET2, new LineHandlerDelegate(CustomerStreetLineHandler));

			_lineHandlerDelegates.Add(_CUSTOMER_CITY_REGION_PC, new LineHandlerDelegate(CustomerCityRegionPCHandler));

			_lineHandlerDelegates.Add("FilmDropPCMTrackingBarcode", new LineHandlerDelegate(this.FilmDropPCMTrackingBarcodeLineHandler));
			_lineHandlerDelegates.Add("FilmDropPCMTrackingBarcodeReadable", new LineHandlerDelegate(this.FilmDropPCMNumberHumanReadableHandler));
		}

		private ArrayList TitleLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList lineNodes = new ArrayList();
			// Each comma-separated entry of _fieldList is used as a text-string key and looked up
			// in the current language. FormatLineText then lays the texts into the line format,
			// giving one text node per resulting line. A null split gives an empty list, not null.
			string[] fields = SafeSplitTrim(this._fieldList, ',');
			if (fields == null)
			{
				return lineNodes;
			}

			string[] textFields = new string[fields.Length];
			for (int index = 0; index < fields.Length; index++)
			{
				string keyString = fields[index];
				textFields[index] = this._mm.GetTextString(keyString, this._languageInUse);
			}
			string[] lines = this.FormatLineText(this._textLineAttributes._format, textFields);
			foreach (string text in lines)
			{
				lineNodes.Add(base.CreateTextNode(text));
			}

			return lineNodes;
		}

		#region Customer Handlers
		/// <summary>
		/// Prints the LastName attribute only. A null attribute, or an exception such as a null
		/// cart, gives an empty list.
		/// </summary>
		private ArrayList CustomerNameLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();

			try
			{
				string lastName = (string)this._cart.GetCustomerAttribute("LastName");
				if (lastName != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, lastName);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}

			return nodes;
		}

		private ArrayList CustomerFullNameLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();

			try
			{
				string lastName = (string)this._cart.GetCustomerAttribute("LastName");
				string firstName = (string)this._cart.GetCustomerAttribute("FirstName");
				// Null names become empty so the length checks below can run. If both names are
				// empty, no line is produced.
				if (lastName == null)
				{
					lastName = String.Empty;
				}
				if (firstName == null)
				{
					firstName = String.Empty;
				}
				if (0 < lastName.Length || 0 < firstName.Length)
				{
					StringBuilder sb = new StringBuilder();
					// With FirstName "Ana" and LastName "Ruiz", CustomerFullNameLastFirst gives
					// "Ruiz, Ana" and CustomerFullName gives "Ana Ruiz". The comma or space is
					// added only when both parts are non-empty, so a single name prints alone.
					if (String.Compare(_CUSTOMER_FULL_NAME_LAST_FIRST, lineName, true) == 0)
					{
						sb.Append(lastName);
						if (0 < lastName.Length && 0 < firstName.Length)
						{
							sb.Append(", ");
						}
						if (0 < firstName.Length)
						{
							sb.Append(firstName);
						}
					}
					else if (String.Compare(_CUSTOMER_FULL_NAME, lineName, true) == 0)
					{
						sb.Append(firstName);
						if (0 < firstName.Length && 0 < lastName.Length)
						{
							sb.Append(" ");
						}
						if (0 < lastName.Length)
						{
							sb.Append(lastName);
						}
					}

					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, sb.ToString());
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}

			return nodes;
		}

		private ArrayList CustomerStreetLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			// A null or empty lineName returns null instead of an empty list.
			if (lineName == null || lineName.Length < 1)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				string street = null;
				// CustomerStreet1 maps to Address1 and CustomerStreet2 maps to Address2, both
				// compared case-insensitively. Any other name leaves street null and yields an
				// empty list.
				if (String.Compare(_CUSTOMER_STREET1, lineName, true) == 0)
				{
					street = (string)this._cart.GetCustomerAttribute("Address1");
				}
				else if (String.Compare(_CUSTOMER_STREET2, lineName, true) == 0)
				{
					street = (string)this._cart.GetCustomerAttribute("Address2");
				}
				if (street != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, street);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}

		/// <summary>
		/// Prints the City attribute alone as one text line. A null attribute gives an empty list.
		/// </summary>
		private ArrayList CustomerCityLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				string city = (string)this._cart.GetCustomerAttribute("City");
				if (city != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, city);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}

		/// <summary>
		/// Prints the PostalCode attribute alone. A null value gives an empty list.
		/// </summary>
		private ArrayList CustomerPostalCodeLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				string postalCode = (string)this._cart.GetCustomerAttribute("PostalCode");
				if (postalCode != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, postalCode);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}
	
		/// <summary>
		/// Prints the StateProvince attribute alone. A null value gives an empty list.
		/// </summary>
		private ArrayList CustomerRegionLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}
			
			ArrayList nodes = new ArrayList();
	
			try
			{
				string province = (string)this._cart.GetCustomerAttribute("StateProvince");
				if (province != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, province);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}

		private ArrayList CustomerCityRegionPCHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				// City "Springfield", StateProvince "IL" and PostalCode "62701" give "Springfield,
				// IL 62701", and with no city the result is "IL 62701". The separators depend on
				// the earlier values being non-null, not non-empty.
				StringBuilder sb = new StringBuilder();
				
				string city = (string)this._cart.GetCustomerAttribute("City");
				if (city != null)
				{
					sb.Append(city);
				}

				string province = (string)this._cart.GetCustomerAttribute("StateProvince");
				if (province != null)
				{
					if (city != null)
					{
						sb.Append(", ");
					}
					sb.Append(province);
				}

				string postCode = (string)this._cart.GetCustomerAttribute("PostalCode");
				if (postCode != null)
				{
					if (city != null || province != null)
					{
						sb.Append(" ");
					}
					sb.Append(postCode);
				}

				// When all three attributes are null the builder stays empty and no node is added.
				if (0 < sb.Length)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, sb.ToString());
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}

		private ArrayList CustomerPhoneLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				// Uses the Phone1 attribute. A null value gives an empty list.
				string phone = (string)this._cart.GetCustomerAttribute("Phone1");
				if (phone != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, phone);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
				;
			}
			return nodes;
		}

		private ArrayList CustomerEmailLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList nodes = new ArrayList();
			
			try
			{
				// Uses the Email attribute. A null value gives an empty list.
				string email = (string)this._cart.GetCustomerAttribute("Email");
				if (email != null)
				{
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, email);
					nodes.AddRange(textNodes);
				}
			}
			catch (Exception)
			{
			}
			return nodes;
		}
		#endregion Customer Handlers

		#region After Receipt is Complete Items
		private ArrayList EstimatedDeliveryLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			ArrayList lineNodes = new ArrayList();
			try
			{
				// Prints only the localized label. The delivery value itself comes from
				// EstimatedDeliveryTimeLineHandler on its own line.
				string tempString = this._mm.GetTextString("Receipt.Invoice.EstDelTime", this._languageInUse);
				TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, tempString);
				lineNodes.AddRange(textNodes);
			}
			catch (Exception)
			{
			}

			return lineNodes;
		}

		private ArrayList EstimatedDeliveryTimeLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}
			ArrayList lineNodes = new ArrayList();
			try
			{
				// The cart is read again from the block-builder data here rather than taken from
				// _cart.
				IShoppingCart cart = (IShoppingCart)this._blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];

                // When the cart has a time1 attribute, it is formatted as a date. Otherwise the
                // controller state's filmservice value selects the localized text for one of two
                // product keys.
                object tempDate = cart.GetAttribute("time1");
				if (tempDate == null)
				{
					State controllerState = null;
					string tempString = null;
					controllerState = (State)this._blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
					// The filmservice entry is converted with ToString, so a missing entry throws
					// and the catch returns the empty list.
					if (((object)controllerState["filmservice"]).ToString().Equals("FilmDropoff.Products.OneHour"))
					{
						tempString = this._mm.GetTextString("FilmDropoff.Products.OneHour", this._languageInUse);
					}
					else if (((object)controllerState["filmservice"]).ToString().Equals("FilmDropoff.Products.NextDay"))
					{
						tempString = this._mm.GetTextString("FilmDropoff.Products.NextDay", this._languageInUse);
                    }

					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, tempString);
					lineNodes.AddRange(textNodes);

				}
				else
				{
                    // A time1 value that is not a DateTime makes this cast throw, which leaves the
                    // list empty.
                    DateTime deliverDate = (DateTime)cart.GetAttribute("time1");
					string receiptDate = BlockBuilderHelper.GetFormattedDateString(deliverDate, false, true, false);
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, receiptDate);
					lineNodes.AddRange(textNodes);
				}

			}
			catch (Exception)
			{
			}

			return lineNodes;
		}
		#endregion After Receipt is Complete Items

		#region Barcode Handlers
		private ArrayList TrackingBarcodeLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			// PCM orders are covered by the Codabar handlers, so this handler prints nothing for
			// them.
			if(this._pcmOrderExists)
			{
				return null;
			}

			ArrayList lineNodes = new ArrayList();
			int orderIDBeforeCheckout = 0;
			try
			{
				// A missing or non-int database order ID returns null before any barcode work is
				// done.
				orderIDBeforeCheckout = (int)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];
			}
			catch (Exception)
			{
				return null;
			}
			try
			{
				
			// If the order holds lab products, the lab type comes from the cart. Otherwise a film
			// drop-off controller state forces the barcode with lab type "DLS", and with neither
			// the handler returns null. A null helper throws here and gives an empty list.
			bool doOrderBarcode = _bbhelper.ExistsLabProducts;
			string labType =null;
			if(doOrderBarcode)
				labType = BlockBuilderHelper.GetLab(_cart);
			else
			{
				try
				{
					State controllerState = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
					if(BlockBuilderHelper.isFilmDropOffapp(controllerState))
					{
						doOrderBarcode = true;
						labType ="DLS";
					}
				}
				catch(Exception){}
			}
			if(doOrderBarcode)
			{
				
				// The factory supplies a generator for the lab type, and the generator turns the
				// database order ID into the lab order number.
				LabOrderIDFactory factory = new LabOrderIDFactory();
				ILabOrderIDGenerator generator = factory.GetLabOrderIDGen(labType);
				string orderNumber = generator.GetLabOrderID(orderIDBeforeCheckout);

				// Five zeros are prefixed before the UPC-A encoding. For example, a lab order
				// number "123456" becomes "00000123456".
				string oNum = "00000"+ orderNumber ;
				LineNodeBase lineNode = new UpcALineNode(_barcodeAttributes, oNum);
				if (lineNode != null)
				{
					lineNodes.Add(lineNode);
				}
			}
			else
			{
				return null;
			}
			}
			catch (Exception)
			{   
			}

			return lineNodes;
		}
		#endregion Barcode Handlers

		#region PCM Barcode Handlers
		/// <summary>
		/// Uses the same lab-type choice as TrackingBarcodeLineHandler but runs only when a PCM
		/// order ID exists. The number is encoded as Codabar rather than UPC-A.
		/// </summary>
		private ArrayList FilmDropPCMTrackingBarcodeLineHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			if(!this._pcmOrderExists)
			{
				return null;
			}

			ArrayList lineNodes = new ArrayList();
			int orderIDBeforeCheckout = 0;
			try
			{
				orderIDBeforeCheckout = (int)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];
			}
			catch (Exception)
			{
				return null;
			}
			try
			{
				
				bool doOrderBarcode = _bbhelper.ExistsLabProducts;
				string labType =null;
				if(doOrderBarcode)
					labType = BlockBuilderHelper.GetLab(_cart);
				else
				{
					try
					{
						State controllerState = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
						if(BlockBuilderHelper.isFilmDropOffapp(controllerState))
						{
							doOrderBarcode = true;
							labType ="DLS";
						}
					}
					catch(Exception){}
				}
				if( doOrderBarcode )
				{
				
					LabOrderIDFactory factory = new LabOrderIDFactory();
					ILabOrderIDGenerator generator = factory.GetLabOrderIDGen(labType);
					string orderNumber = generator.GetLabOrderID(orderIDBeforeCheckout);

					// "6000" is prefixed to the lab order number, so "123456" becomes
					// "6000123456". FilmDropPCMNumberHumanReadableHandler builds the same string,
					// so the two must change together.
					string oNum = "6000"+ orderNumber;

					ICodabarAttributes attribute1 = _barcodeAttributes;
					// Codabar start symbol A and stop symbol B wrap the prefixed number.
					CodabarLineNode lineNode = new CodabarLineNode(attribute1, oNum,CodabarLineNode.StartStopSymbol.A,CodabarLineNode.StartStopSymbol.B);
					if (lineNode != null)
					{
						lineNodes.Add(lineNode);
					}
				}
				else
				{
					return null;
				}
			}
			catch (Exception)
			{   
			}

			return lineNodes;
		}

		/// <summary>
		/// Repeats the Codabar handler's derivation to print the prefixed number as plain text.
		/// Unlike the other barcode handlers, it returns null rather than an empty list when no
		/// barcode applies or when any step throws.
		/// </summary>
		private ArrayList FilmDropPCMNumberHumanReadableHandler(string lineName)
		{
			if (_isSample)
			{
				return null;
			}

			if(!this._pcmOrderExists)
			{
				return null;
			}

			int orderIDBeforeCheckout;
			try
			{
				orderIDBeforeCheckout = (int)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];
			}
			catch (Exception)
			{
				return null;
			}

			try
			{
				
				bool doOrderBarcode = _bbhelper.ExistsLabProducts;
				string labType =null;
				if(doOrderBarcode)
					labType = BlockBuilderHelper.GetLab(_cart);
				else
				{
					try
					{
						State controllerState = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
						if(BlockBuilderHelper.isFilmDropOffapp(controllerState))
						{
							doOrderBarcode = true;
							labType ="DLS";
						}
					}
					catch(Exception){}
				}
				if(doOrderBarcode)
				{
				
					LabOrderIDFactory factory = new LabOrderIDFactory();
					ILabOrderIDGenerator generator = factory.GetLabOrderIDGen(labType);
					string orderNumber = generator.GetLabOrderID(orderIDBeforeCheckout);

					string oNum = "6000" + orderNumber;

					// The list is created only on success, so every other path falls through to
					// the final null.
					ArrayList lineNodes = new ArrayList();
					TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, oNum);
					lineNodes.AddRange(textNodes);
					return lineNodes;
				}

			}
			catch (Exception)
			{   
			}
			return null;
		}

		#endregion PCM Barcode Handlers
	}
}
