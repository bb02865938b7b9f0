/*
 * Turns a completed order into a makeover order. EnteringForm imports the order's encrypted
 * assets, loads its cart, stamps the cart with the source order and creates a new Order row; the
 * properties then read order and customer values from that cart through GetCartValue. Start writes
 * the clerk's product, border, surface, red eye and image-processing choices into the cart and
 * converts it into the new order. When the conversion event reports Finished, the order is started
 * on the flow with the makeover recipe. Cancel deletes the new row and releases the imported
 * assets. EnteringForm must run first, because it sets the cart, the attribute-name lists, the
 * factory and the order row that every other member uses.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using CyteRa;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Device;
using Velneto.DPS.Preview2;

namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// Form controller for the makeover screen, using State and Navigate from its base controller.
	/// </summary>
	public class FormMakeoverOrderController : ManageOrders.FormDPSBaseController, FormMakeoverOrder.IController
	{
		/// <summary>
		/// Pairs an image-processing value with the text key shown for it; the form refers to an
		/// option by its index in _digitalImgProcOptions, not by this value.
		/// </summary>
		public struct ImageProcessingData
		{
			public ImageProcessing imageProcessingValue;
			public string imageProcessingTextDbKey;
		}
		#region Private Data Members

		/// <summary>
		/// Order-level attribute names read from and written to the cart; "originalorderid" is also
		/// read from stored order rows when tracing the source order.
		/// </summary>
		public const string _ORDER_ATTR_FLAGS = "flags";
		public const string _ORDER_ATTR_ORDER_NUMBER = "ordernumber";
		public const string _ORDER_ATTR_PREVIEW = "previewrequired";
		public const string _ORDER_ATTR_REDEYE = "autoredeye";
		public const string _ORDER_ATTR_PRIORITY = "prioritylevel";
		public const string _ORDER_ATTR_FIRST_NAME = "firstName";
		public const string _ORDER_ATTR_LAST_NAME = "lastName";
		public const string _ORDER_ATTR_EMAIL = "email";
		public const string _ORDER_ATTR_PHONE_NUMBER = "phone1";
		public const string _ORDER_ATTR_KPT_PROCESSING = "ImageProcessing";
		public const string _ORDER_ATTR_INPUT_SOURCE = "InputSource";
		public const string _ORDER_ATTR_SCAN_RES = "FilmScanResolution";
		public const string _ORDER_ATTR_ORDER_TYPE = "OrderType";
		public const string _ORDER_ATTR_DICE = "FilmDICEApplied";
		public const string _ORDER_ATTR_ROLL_TYPE = "FilmRollType";
		public const string _ORDER_ATTR_ORIGINATOR = "originatingclient";
		public const string _ORDER_ATTR_ORIGINAL_ORDER_ID = "originalorderid";
		public const string _ORDER_ATTR_LAB_ID = "LabID";

		/// <summary>
		/// Product-level attribute names that Start sets on every product in the cart.
		/// </summary>
		const string _PROD_ATTR_WHITEBORDER = "hasBorder";
		const string _PROD_ATTR_NUMBER_FULFILLED = "numberfulfilled";
		const string _PROD_ATTR_COMPLETION_STATUS = "completionstatus";
		const string _PROD_ATTR_MEDIA_SURFACE = "mediasurface";
		const string _PROD_ATTR_SERVICE_LEVEL = "servicelevel";
		const string _PROD_ATTR_CREATOR = "creatorid";
		const string _PROD_ATTR_LABORDERID = "LabOrderID";

		/// <summary>
		/// Config section and value name that hold the path of the makeover recipe.
		/// </summary>
		const string _CFG_RECIPE_KEY = @"EnterOrder\Recipes";
		const string _CFG_RECIPE_MAKEOVER = "Makeover";

        /// <summary>
        /// Stays null when the config value is absent, and StartOrderOnFlow then refuses to start
        /// the order.
        /// </summary>
        String _recipe;

        /// <summary>
        /// Written to the cart's originatingclient attribute, so the converted order records where
        /// it came from.
        /// </summary>
        const string _ORIGINATING_CLIENT_NAME = "APEXMakeover";
		const int _PRODUCT_QUANTITIES_DIFFER = -1;

		/// <summary>
		/// The new order row created in EnteringForm; it is the conversion target and is disposed
		/// and set to null either when conversion finishes or in Cancel.
		/// </summary>
		protected Velneto.RetailPlatform.BusinessObjects.IRow					_BOOrder				= null;
		protected Velneto.RetailPlatform.BusinessObjects.IBOFactory			_BOFactory				= null;

		/// <summary>
		/// Attribute names captured once in EnteringForm; GetCartValue finds only keys that are in
		/// these lists, so it returns its default for an attribute first added to the cart after
		/// the snapshot.
		/// </summary>
		private string[]									_cartattributes			= null;
		private string[]									_customerattributes	= null;
		private MediaSurface								_mediasurface;
		private bool										_frontprint				= false;
		private bool										_redeye					= false;
		private bool										_whiteborder			= false;
		/// <summary>
		/// True when the loaded cart carries an InputSource attribute.
		/// </summary>
		private bool										_localOrder				= false;
		/// <summary>
		/// Both are set from the cart when it loads; the current value changes only through
		/// SetSelectedImageProcessingOptionIndex, and ChangeOnRampEdits acts only when the two
		/// differ.
		/// </summary>
		private ImageProcessing _originalIPOption = ImageProcessing.Off;
		private ImageProcessing _currentIPOption = ImageProcessing.Off;
		protected Velneto.RetailPlatform.ShoppingCart.ShoppingCart			_shoppingcart			= null;
		private AppObjects.ShoppingCartHelper				_helper					= null;
		Velneto.RetailPlatform.Logging.LoggingHelper			_logger					= null;
		private AppObjects.ProductInfoHelper				_productHelper			= AppObjects.ProductInfoHelper.Instance;

		/// <summary>
		/// Set by CancelLoadCartFromBOs and checked at each loading checkpoint through
		/// LogOrCancelLoading.
		/// </summary>
		private bool										_orderloadcancelled		= false;
		/// <summary>
		/// False while EnteringForm loads; EnableCancel reports it to the form.
		/// </summary>
		private bool										_cancelEnabled			= false;
		/// <summary>
		/// Set when the input source is DigitalProjectCapture; such orders are held at the Off
		/// option, which is index 3.
		/// </summary>
		private bool										_zaldano_order			= false;

		/// <summary>
		/// Filled in a fixed order in the constructor; index 3 must stay Off, because the Zaldano
		/// branches use that index directly.
		/// </summary>
		private ImageProcessingData[]						_digitalImgProcOptions;

		// bool representing whether the form is in readOnly (ecomOrders only) form
		// Ecom orders are only shown the preview form no editing rights
		private bool										_readOnly				= false;

		#endregion

		#region API
		/// <summary>
		/// Reads the recipe path, if one is configured, and builds the image-processing option
		/// table; no cart or order exists until EnteringForm runs.
		/// </summary>
		public FormMakeoverOrderController( Navigator navigator ) : base( navigator )
		{
			_logger = new LoggingHelper( "FormMakeover" );

			// When the value is absent, _recipe stays null.
			if (RetailPlatform.Config.Cfg.ValueExists(_CFG_RECIPE_KEY, _CFG_RECIPE_MAKEOVER))
			{
				_recipe = RetailPlatform.Config.Cfg.GetString(_CFG_RECIPE_KEY, _CFG_RECIPE_MAKEOVER, @"{config}\recipe.xml");
			}

			//setup the Image Processing data structure array
			//Keep these values in the enhanced->pro->on->off order
			//this order must match with the order set on the
			//ImageProcessingOptionsArrayList
			_digitalImgProcOptions = new ImageProcessingData[4];
			_digitalImgProcOptions[0].imageProcessingValue = ImageProcessing.Enhanced;
			_digitalImgProcOptions[0].imageProcessingTextDbKey = "FormOrderSettings.KPTEnhanced";

			_digitalImgProcOptions[1].imageProcessingValue = ImageProcessing.Pro;
			_digitalImgProcOptions[1].imageProcessingTextDbKey = "FormOrderSettings.KPTPro";

			_digitalImgProcOptions[2].imageProcessingValue = ImageProcessing.On;
			_digitalImgProcOptions[2].imageProcessingTextDbKey = "FormOrderSettings.KPTOn";

			// Off must stay last: DigitalImageProcessingIndex and
			// SetSelectedImageProcessingOptionIndex both use index 3 for Zaldano orders.
			_digitalImgProcOptions[3].imageProcessingValue = ImageProcessing.Off;
			_digitalImgProcOptions[3].imageProcessingTextDbKey = "FormOrderSettings.KPTOff";
		}
		#endregion

		#region IController Members

		/// <summary>
		/// Loads the completed order the clerk chose (State iOrderDetailsOrderID) into a cart for its makeover: a new
		/// order that remembers the original, its products as the makeover's product list; false when the cart did not
		/// load whole or the clerk cancelled.
		/// </summary>
		public bool EnteringForm()
		{
			// Resets the flags on each entry, so a cancel from an earlier load cannot stop this
			// one, and Cancel stays disabled while loading.
			_orderloadcancelled = false;
			_cancelEnabled = false;
			bool loaded = false;
			try
			{
				// A missing or non-numeric order ID throws here, is caught below, and makes the
				// method return false.
				int originalOrderId = Convert.ToInt32( State[ StateKeys.iOrderDetailsOrderID ] );
				_BOFactory = new BOFactory();
				// Assets are imported before the cart is read; failures in the import are only
				// logged inside, so loading goes on regardless.
				ImportEncryptedAssets( originalOrderId );
				// Checkpoint: when the clerk has cancelled, the method returns false, and
				// LogOrCancelLoading has already re-enabled Cancel.
				if( LogOrCancelLoading( "Loading the cart of order " + originalOrderId ) )
				{
					return false;
				}

				_helper = new AppObjects.ShoppingCartHelper( State );
				// loaded records whether the helper returned the cart whole; the steps below run
				// either way, and any exception they raise turns the result to false.
				loaded = _helper.GetCartFromBusinessObjects( originalOrderId, out _shoppingcart );
				if( LogOrCancelLoading( "Loaded the cart of order " + originalOrderId ) )
				{
					return false;
				}

				// Must come before any property read, since GetCartValue searches only these
				// captured name lists.
				_cartattributes = _shoppingcart.GetAttributeNames();
				_customerattributes = _shoppingcart.GetCustomerAttributes();
				// For example, a cart whose attribute names include "InputSource" counts as a
				// local order.
				_localOrder = Array.IndexOf( _cartattributes, _ORDER_ATTR_INPUT_SOURCE ) >= 0;
				_zaldano_order = InputSource == InputSource.DigitalProjectCapture;
				// Both start from the cart's ImageProcessing attribute, so ChangeOnRampEdits makes
				// no change unless the clerk later picks a different option.
				_originalIPOption = _currentIPOption = DigitalImageProcessingOption;
				// Stamps the source order ID on the cart; a makeover of this makeover is later
				// traced back through this attribute by GetOrderIdWithEncryptedAssets.
				_shoppingcart.SetAttribute( _ORDER_ATTR_ORIGINAL_ORDER_ID, originalOrderId );
				_shoppingcart.SetAttribute( _ORDER_ATTR_ORIGINATOR, _ORIGINATING_CLIENT_NAME );

				object newOrderId;
				// Creates the empty order row now, because ChangeOnRampEdits and Cancel both use
				// its Id before or without any conversion.
				_BOOrder = (IRow)_BOFactory.CreateBO( "Order", out newOrderId );
				// Builds preview products from the cart and keeps them in State for the preview
				// forms.
				State[ StateKeys.MakeoverProductHastable ] = PreviewProductImageConverter.CreatePreviewProductsFromCart( _shoppingcart, _BOFactory, true );
			}
			catch( Exception exc )
			{
				_logger.LogErr( "Failed to load the order for its makeover. " + exc.Message + exc.StackTrace );
				loaded = false;
			}
			// Re-enabled on success and on failure alike, so the clerk can always leave the form
			// after loading.
			_cancelEnabled = true;
			return loaded;
		}

		/// <summary>
		/// Starts the makeover: the accepted products and copies, the white border, surface and red eye chosen go into
		/// the cart, which becomes the new order; the flow starts it with the makeover recipe once it is converted.
		/// </summary>
		public void Start( List<List<PreviewProductImage>> prodlist )
		{
			try
			{
				// The cart is updated from the accepted previews first, so the loop below sees the
				// final products and quantities.
				PreviewProductImageConverter.UpdateShoppingCartFromPreviewProducts( _shoppingcart, prodlist );
				for( int prodIndex = 0; prodIndex < _shoppingcart.NumberOfProducts; prodIndex++ )
				{
					IProductInfo product = _shoppingcart[ prodIndex ];
					// Resets the fulfilled count so that the new order starts with no prints
					// counted as done.
					product.SetAttribute( _PROD_ATTR_NUMBER_FULFILLED, 0 );
					// White border is set only when the clerk chose it and the product supports
					// it; otherwise it is written as false, replacing whatever the source order
					// had.
					product.SetAttribute( _PROD_ATTR_WHITEBORDER, _whiteborder && IsProductWhiteBorderable( product.ProductTag ) );
					// Surface is written only to products that allow another surface; the others
					// keep the surface they had.
					if( IsProductAlternativeSurfaceable( product.ProductTag ) )
					{
						product.SetAttribute( _PROD_ATTR_MEDIA_SURFACE, _mediasurface );
					}
				}
				_shoppingcart.SetAttribute( _ORDER_ATTR_REDEYE, _redeye );
				// Must run before conversion, so that the changed on-ramp settings are part of the
				// cart that is converted.
				ChangeOnRampEdits();

				IConvertToOrder conversion = (IConvertToOrder)_shoppingcart;
				// Subscribed before ConvertToOrder so the Finished event reaches the handler,
				// which removes itself and starts the order on the flow.
				conversion.OnConvertToOrderEvent += new ConvertToOrderEventHandler( cartConversion_OnConvertToOrderEvent );
				conversion.ConvertToOrder( (IBusinessObj)_BOOrder );
			}
			catch( Exception exc )
			{
				_logger.LogErr( "Failed to start the makeover order. " + exc.Message + exc.StackTrace );
			}
			// Navigation happens even when the conversion threw, so the form always moves on after
			// Start.
			Navigate( "continue" );
		}

		public bool ReadOnly
		{
			get { return _readOnly; }

			set { _readOnly = value; }
		}

		/// <summary>
		/// The name, email and phone getters return a single space when the attribute is absent
		/// from the snapshot lists, and an empty string only when the stored value is not a string.
		/// </summary>
		public string OrderNumber
		{
			get
			{
				try
				{
					return (string)GetCartValue( _ORDER_ATTR_ORDER_NUMBER ," ");	
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the order number from the shopping cart. {0}", exc.ToString() );
					return "";
				}
			}
		}

        public string FirstName
        {
            get
            {
                try
                {
                    return (string)GetCartValue(_ORDER_ATTR_FIRST_NAME, " ");
                }
                catch (Exception exc)
                {
                    _logger.LogWarn("An error occurred while getting the customer first name from the shopping cart. {0}", exc.ToString());
                    return "";
                }
            }
        }

        public string LastName
        {
			get
			{
				try
				{
					return (string)GetCartValue( _ORDER_ATTR_LAST_NAME ," ");	
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the customer last name from the shopping cart. {0}", exc.ToString() );
					return "";
				}
			}
		}

		public string Email
		{
			get
			{
				try
				{
					return (string)GetCartValue( _ORDER_ATTR_EMAIL ," ");
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the customer email from the shopping cart. {0}", exc.ToString() );
					return "";
				}
			}
		}

		public string Phone1
		{
			get
			{
				try
				{
					return (string)GetCartValue( _ORDER_ATTR_PHONE_NUMBER, " ");
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the customer phone number from the shopping cart. {0}", exc.ToString() );
					return "";
				}
			}
		}

		/// <summary>
		/// Film and digital options both read the same ImageProcessing attribute and fall back to
		/// Off.
		/// </summary>
		public ImageProcessing FilmImageProcessingOption
		{
			get
			{
				try
				{
					return (ImageProcessing)GetCartValue( _ORDER_ATTR_KPT_PROCESSING, ImageProcessing.Off );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the KPT setting from the shopping cart. {0}", exc.ToString() );
					return ImageProcessing.Off;
				}
			}
		}

		public ImageProcessing DigitalImageProcessingOption
		{
			get
			{
				try
				{
					return( (ImageProcessing)GetCartValue( _ORDER_ATTR_KPT_PROCESSING, ImageProcessing.Off ) );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the KPT setting from the shopping cart. {0}", exc.ToString() );
					return ImageProcessing.Off;
				}
			}
		}

		/// <summary>
		/// Maps the stored option to its table position; for example, a stored Pro gives 1. A value
		/// not found in the table, or an exception, gives 0 (Enhanced), and a Zaldano order always
		/// gives 3 (Off).
		/// </summary>
		public int DigitalImageProcessingIndex
		{
			get
			{
				int imgProcIndex = 0;

				try
				{
					if (!_zaldano_order)
					{
						ImageProcessing storedImgProcOption = (ImageProcessing)GetCartValue(_ORDER_ATTR_KPT_PROCESSING, ImageProcessing.Off);
						for (int i = 0; i < _digitalImgProcOptions.Length; i++)
						{
							if (_digitalImgProcOptions[i].imageProcessingValue == storedImgProcOption)
							{
								imgProcIndex = i;
								break;
							}
						}
					}
					else// Zaldano orders must be set to off image processing
					{
						imgProcIndex = 3;
					}

				}
				catch (Exception exc)
				{
					_logger.LogWarn("An error occurred while getting the KPT setting from the shopping cart. {0}", exc);
					imgProcIndex = 0;
				}

				return (imgProcIndex);
			}
		}

		/// <summary>
		/// Writes the chosen option to the cart and to _currentIPOption. For example, index 2
		/// stores On. Zaldano orders ignore the index and store Off, and an index outside 0 to 3 is
		/// only logged and leaves both values unchanged.
		/// </summary>
		public void SetSelectedImageProcessingOptionIndex(int imgProcIndex)
		{
			if (_zaldano_order) //Zaldano orders must be set to off image processing
			{
				//always set the order to Off for Digilibs orders 
				_shoppingcart.SetAttribute(_ORDER_ATTR_KPT_PROCESSING, _digitalImgProcOptions[3].imageProcessingValue);
				_currentIPOption = _digitalImgProcOptions[3].imageProcessingValue;
			}
			else if (imgProcIndex >= 0 && imgProcIndex < _digitalImgProcOptions.Length)
			{
				_shoppingcart.SetAttribute(_ORDER_ATTR_KPT_PROCESSING, _digitalImgProcOptions[imgProcIndex].imageProcessingValue);
				_currentIPOption = _digitalImgProcOptions[imgProcIndex].imageProcessingValue;
			}
			else
			{
				_logger.LogErr("SetSelectedImageProcessingOptionIndex - index = " + imgProcIndex + " is out of range");
			}
		}

		/// <summary>
		/// Returns the text keys in table order, so a list position equals the index that
		/// SetSelectedImageProcessingOptionIndex expects; returns null if building the list throws.
		/// </summary>
		public ArrayList DigitalImageProcessingOptions
		{
			get
			{
				try
				{
					return new ArrayList(new string[] { _digitalImgProcOptions[0].imageProcessingTextDbKey,
														_digitalImgProcOptions[1].imageProcessingTextDbKey,
														_digitalImgProcOptions[2].imageProcessingTextDbKey,
														_digitalImgProcOptions[3].imageProcessingTextDbKey});
				}
				catch (Exception exc)
				{
					_logger.LogWarn("An error occurred while getting the KPT setting from the shopping cart. {0}", exc.ToString());
					return null;
				}
			}
		}

		/// <summary>
		/// Zaldano orders are fixed at Off, so the form must not offer a change.
		/// </summary>
		public bool EnableImageProcessingChanges
		{
			get { return !_zaldano_order; }
		}

		/// <summary>
		/// Unknown is returned both when the attribute is absent and when the stored value cannot
		/// be cast.
		/// </summary>
		public InputSource InputSource
		{
			get
			{
				try
				{
					return (InputSource)GetCartValue( _ORDER_ATTR_INPUT_SOURCE, InputSource.Unknown );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the input source from the shopping cart. {0}", exc.ToString() );
					return InputSource.Unknown;
				}
			}
		}

		public FilmScanResolution ScanResolution
		{
			get
			{
				try
				{
					return (FilmScanResolution)GetCartValue( _ORDER_ATTR_SCAN_RES, FilmScanResolution.Medium );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the scan resolution from the shopping cart. {0}", exc.ToString() );
					return FilmScanResolution.Medium;
				}
			}
		}

		public bool DigitalICE
		{
			get
			{
				try
				{
					return (bool)GetCartValue( _ORDER_ATTR_DICE, false );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the DICE setting from the shopping cart. {0}", exc.ToString() );
					return false;
				}
			}
		}

		public bool LocalOrder
		{
			get { return _localOrder; }
		}

		public OrderType OrderType
		{
			get
			{
				try
				{
					return (OrderType)GetCartValue( _ORDER_ATTR_ORDER_TYPE, OrderType.OrderTypeNone );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the order type from the shopping cart. {0}", exc.ToString() );
					return OrderType.OrderTypeNone;
				}
			}
		}

		public FilmRollType RollType
		{
			get
			{
				try
				{
					return (FilmRollType)GetCartValue( _ORDER_ATTR_ROLL_TYPE, FilmRollType.RollTypeNone );
				}
				catch( Exception exc )
				{
					_logger.LogWarn( "An error occurred while getting the roll type from the shopping cart. {0}", exc.ToString() );
					return FilmRollType.RollTypeNone;
				}
			}
		}

		/// <summary>
		/// Returns the default DateTime value when the lab manager client cannot be created,
		/// reports failure, or throws; each case except a null client is logged.
		/// </summary>
		public DateTime NextAvailableOrderTime
		{
			get
			{
				DateTime nextAvailableOrderTime = new DateTime();
				try
				{
					LabMgrClient myLabMgr = SetupPCMHelper.CreateLabManagerClient();
					if( myLabMgr != null )
					{
						object nextPickupTime = null;
						if( !myLabMgr.NextAvailablePickupTime( ref nextPickupTime ) )
						{
							_logger.LogErr( "Couldn't get the next available pickup time from the lab manager." );
						}
						else
						{
							nextAvailableOrderTime = (System.DateTime)nextPickupTime;
						}
					}
				}
				catch( Exception exc )
				{
					_logger.LogErr( "Exception occurred while getting the next available pickup time from the lab manager. " + exc.Message + exc.StackTrace );
				}

				return nextAvailableOrderTime;
			}
		}

		/// <summary>
		/// Returns true for every product ID.
		/// </summary>
		public bool IsProductFrontPrintable( string prodID )
		{
            //front printing has been removed from APEX and all products are already set up to be printed to the back
			return true;
		}

		/// <summary>
		/// A product in the thermal stitched category always returns false. Otherwise the answer
		/// comes from the setup category of the printer the product was originally ordered on, and
		/// any exception gives false.
		/// </summary>
		public bool IsProductAlternativeSurfaceable( string prodID )
		{
			bool retVal = false;

			try
			{
                // Check to see if they're from a category that is prohibited from mediasurface changes
                // because those changes are overwritten by the thermal stitching process.
                string[] categoryProds = RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductsInCategory("ProdCat_ThermalStitchedProducts");
                if (categoryProds != null && categoryProds.Length > 0)
                {
                    foreach (string categoryID in categoryProds)
                    {
                        if (categoryID.Equals(prodID))
                        {
                            return false;
                        }
                    }
                }
                string productPrinterName = GetOriginalPrinterName(prodID);
				string productSetupCategory = ProductSetupHelper.Instance.GetProductCategoryfromDestination( productPrinterName );
				retVal = ProductSetupHelper.Instance.IsCategoryAltSurfaceable( productSetupCategory );
			}
			catch( Exception exc )
			{
				_logger.LogErr(
					"Exception occurred while determining whether or not an alternate surface choice can be provided for the product {0}. {1}",
					prodID,
					exc.ToString() );
				retVal = false;
			}

			return retVal;
		}

		public bool IsProductWhiteBorderable( string prodID )
		{
			return AppObjects.ProductSetupHelper.Instance.IsProductWhiteBorderable( prodID );
		}

        /// <summary>
        /// The cast yields null when the State entry is not a list of lists of preview products, so
        /// callers can receive null; the empty list is returned only if reading State throws.
        /// </summary>
        public List<List<PreviewProductImage>> GetProductListandQuantities()
        {
            List<List<PreviewProductImage>> previewList = new List<List<PreviewProductImage>>();

			try
			{
				previewList = State["Makeover_product_list"] as List<List<PreviewProductImage>>;
			}
			catch (Exception exc)
			{
				_logger.LogErr("Can't get product list." + exc.Message + exc.StackTrace);
			}

			return previewList;
		}

		public bool RedEye
		{
			get{ return _redeye; }
			set{ _redeye = value; }
		}

		public bool WhiteBorder
		{
			get{ return _whiteborder; }
			set{ _whiteborder = value; }
		}

		public bool FrontPrint
		{
			get{ return _frontprint; }
			set{ _frontprint = value; }
		}

        public MediaSurface PrintFinish
        {
            get
            {
                return _mediasurface;
            }
            set
            {
                _mediasurface = value;
            }
        }

        /// <summary>
        /// The old entry is removed before adding, so the key always holds only the most recent
        /// product index.
        /// </summary>
        public void Preview( int prodIndex )
		{
			// Save off which product we are going to preview.  In some cases, such as
			// preview for PCM, or pics by number, the preview page is shown when the ok
			// or cancel button is pressed.   Keeping track of the product index allows us
			// to preview instead of always going to the original product.
			if ( State.Contains( "Makeover_preview_product" ) )
			{
				State.Remove( "Makeover_preview_product" );
			}
			State.Add( "Makeover_preview_product", prodIndex );
			this.Navigate( "Preview" );
		}

		/// <summary>
		/// Finds the new order's row by ID, deletes the first match, then disposes the row and
		/// releases the imported assets. An exception at any step skips the steps after it,
		/// including the release, but navigation still happens. After a finished conversion
		/// _BOOrder is null, so only the logging and navigation run.
		/// </summary>
		public void Cancel()
		{
			try
			{
				IOrderCollection orderCollection = (IOrderCollection)_BOFactory.GetBO( "OrderCollection" );
				orderCollection.GetRows(true, string.Format("OrderID = '{0}'", _BOOrder.Id));
				orderCollection.DeleteRow(0);
				_BOOrder.Dispose();
				_BOOrder = null;

				ReleaseEncryptedOrderAssets();
			}
			catch ( Exception exc )
			{
				_logger.LogErr( "Failed to delete cloned order on makeover cancel: " + exc.Message + exc.StackTrace);
			}
			
			Navigate( "cancel" );
		}

		/// <summary>
		/// False from the start of EnteringForm until loading ends or a cancel checkpoint is hit.
		/// </summary>
		public bool EnableCancel()
		{
			return _cancelEnabled;
		}

		/// <summary>
		/// Sets the flag that EnteringForm checks at its checkpoints and asks the helper to stop
		/// its current load; before the helper exists, only the flag is set.
		/// </summary>
		public void CancelLoadCartFromBOs()
		{
			try
			{
				_orderloadcancelled = true;
				
				if( _helper != null )
				{
					_helper.CancelCartLoadFromBusinessObjects();
				}
			}
			catch( Exception exc )
			{
				_logger.LogErr( "Failed to cancel shopping cart load. " + exc.Message + exc.StackTrace );
			}
		}

		/// <summary>
		/// The getter returns 0 when the attribute is absent or cannot be cast; the setter writes
		/// to the cart and logs the new value.
		/// </summary>
		public int SelectedPriority
		{
			get
			{
				try
				{
					int priority = (int)GetCartValue(_ORDER_ATTR_PRIORITY, 0);
					return priority;
				}
				catch( Exception exc )
				{
					_logger.LogErr( "An error occurred while getting the priority from the shopping cart. {0}", exc.ToString() );
					return 0;
				}
			}
			set
			{
				try
				{
					_shoppingcart.SetAttribute( _ORDER_ATTR_PRIORITY, value );
					_logger.LogInfo("Order priority set to " + value.ToString());
				}
				catch( Exception exc )
				{
					_logger.LogErr( "An error occurred while setting the priority in the shopping cart. {0}", exc.ToString() );
				}
			}
		}
		#endregion

		/// <summary>
		/// Searches the order attribute names first, then the customer attribute names, so an order
		/// attribute wins when a name is in both. It returns the default when the key is in neither
		/// list or when anything throws, for example when called before EnteringForm has filled the
		/// lists.
		/// </summary>
		private object GetCartValue( string cartkey, object defaultobject )
		{
			// look for it in the lists we have
			try
			{
				for( int i = 0; i < _cartattributes.Length; i++ )
				{
					if( _cartattributes[ i ] == cartkey )
					{
						return _shoppingcart.GetAttribute( cartkey );
					}
				}

				for( int i = 0; i < _customerattributes.Length; i++ )
				{
					if( _customerattributes[ i ] == cartkey )
					{
						return _shoppingcart.GetCustomerAttribute( cartkey );
					}
				}
			}
			catch( Exception exc )
			{
				_logger.LogErr( "An error occurred while getting the value of the attribute \"{0}\" from the shopping cart. {1}", cartkey, exc.ToString() );
			}

			return defaultobject;
		}

		// The printer the product was ordered on: its destination in the order, else the product's destination here.
		private string GetOriginalPrinterName( string prodID )
		{
			for( int prodIndex = 0; _shoppingcart != null && prodIndex < _shoppingcart.NumberOfProducts; prodIndex++ )
			{
				if( _shoppingcart[ prodIndex ].ProductTag == prodID && !string.IsNullOrEmpty( _shoppingcart[ prodIndex ].ProductDestinationTag ) )
				{
					return _shoppingcart[ prodIndex ].ProductDestinationTag;
				}
			}
			return _productHelper.GetProductDestination( prodID );
		}

		/// <summary>
		/// Returns true when loading must stop; in that case it also re-enables Cancel so the clerk
		/// can leave. Both branches log the step with a timestamp.
		/// </summary>
		private bool LogOrCancelLoading( string logmessage )
		{
			if( _orderloadcancelled )
			{
				_cancelEnabled = true;
				_logger.LogWarn( "Order loading cancelled during " + logmessage + " " + DateTime.Now.ToString( "MM_dd_yyyy_HH_mm_ss" ) );
				return true;
			}

			_logger.LogInfo( logmessage + " " + DateTime.Now.ToString( "MM_dd_yyyy_HH_mm_ss" ) );
			return false;
		}

		/// <summary>
		/// Applies a changed image-processing option to every product input. For each input it
		/// walks the supplier chain to the first layer with image edits, sets that layer's supplier
		/// override to the new on-ramp name, resets the on-ramp, and moves to the next input. Only
		/// the first edits layer of each chain is touched.
		/// </summary>
		private void ChangeOnRampEdits()
		{
			if( _originalIPOption != _currentIPOption )
			{
				try
				{
					// The helper is built with the new order's ID and is used only to map an
					// option to its on-ramp edit name; the original name is used only for the log.
					ImageFileInput imageFileInput =  new ImageFileInput( State, (int)_BOOrder.Id);
					string newOnRampValue = imageFileInput.OnRampEditName(_currentIPOption);
					string originalOnRampValue = imageFileInput.OnRampEditName(_originalIPOption);
					_logger.LogInfo("ChangeOnRampEdits - changing original on-ramp edit = " + originalOnRampValue + " to the new on-ramp edit = " + newOnRampValue);

					for( int prodIndex = 0; prodIndex < _shoppingcart.NumberOfProducts; prodIndex++ )
					{
						for( int inputIndex = 0 ; inputIndex < _shoppingcart[prodIndex].CurrentNumberOfInputs; inputIndex++ )
						{
							for(IImageDataSupplier spl = _shoppingcart[prodIndex][inputIndex] as IImageDataSupplier ;
								spl != null;
								spl = spl.Supplier )
							{
								IImageEdits imageEdits = spl as IImageEdits;
								if( imageEdits != null)
								{
									IImageSource3 supplementalEditSource = spl.Supplier as IImageSource3;
									// When the edits layer is not backed by a source that takes an
									// override, this input is left unchanged.
									if (supplementalEditSource == null) // we have run out of supplemental edit
									{
										break;
									}

									 if (supplementalEditSource.OnRampEnhanceModeOverride != newOnRampValue)
										supplementalEditSource.OnRampEnhanceModeOverride = newOnRampValue;
									
									imageEdits.ResetOnRamp();
									
									// Stops after the first edits layer, so deeper layers in the
									// same chain keep their settings.
									break;
								}
							}
						}
					}
				}
				catch( Exception exc )
				{
					_logger.LogErr( "Exception caught trying to set red eye. " + exc.Message + exc.StackTrace );
				}
			}
		}

        #region Secure Transfer Helper Methods
        // APEX Makeover needs to transfer encrypted assets generated on the kiosk system by Secure Transfer Exports
        // before processing an order. This method follows the original order ID chain back to the kiosk order and
        // uses a new SecureTransferHelper to import the assets that were exported by that order, unless they
        // already exist locally under the customer-assets-root path followed by \Order_ and that order ID.
        protected void ImportEncryptedAssets(int orderid)
        {
            try
            {
                // Determine the original kiosk order ID which contains the encrypted assets.
                int origOrderIdWithEncryptedAssets = this.GetOrderIdWithEncryptedAssets(orderid);

                // Check to see whether we already imported the assets from encrypted files from the kiosk system.
                StringBuilder sb = new StringBuilder();
                sb.Append(PathAccessor.Qualify("{customer-assets-root}"));
                sb.Append(@"\Order_");
                sb.Append(origOrderIdWithEncryptedAssets.ToString());
                if (System.IO.Directory.Exists(sb.ToString()))
                {
                    this._logger.LogWarn("Not importing secure transfer files as imported order assets already exist on this APEX system for order ID = {0}", origOrderIdWithEncryptedAssets);
                }
                else
                {
                    // Save the original order ID so that methods can know which ID to export assets back to the kiosk host system with, i.e. ReleaseEncryptedOrderAssets() method.
                    this.OrderIdWithEncryptedAssets = origOrderIdWithEncryptedAssets;

                    // Check to see whether the Secure Transfer has been enabled on the kiosk system.
                    // It could not have been enabled, as could a normal APEX makeover order.
                    SecureTransferHelper sts = new SecureTransferHelper();
                    if (sts.IsSecureTranferEnabledOnHost(OrderIdWithEncryptedAssets))
                    {
                        this._logger.LogInfo("Secure transfer is enabled on this APEX system for order ID = {0}", this.OrderIdWithEncryptedAssets);

                        // Use the Secure Transfer Helper to import the encrypted files exported by the kiosk system
                        // into an unencrypted, local directory on the APEX system.
                        if (sts.ImportSecureTransferFiles(this.OrderIdWithEncryptedAssets) == true)
                        {
                            this._logger.LogInfo("Used secure transfer to import files exported by the kiosk host system for order ID = {0}", this.OrderIdWithEncryptedAssets);
                        }
                        else
                        {
                            this._logger.LogErr("Unable to import encrypted assets from the kiosk host system for order ID = {0}", this.OrderIdWithEncryptedAssets);
                        }
                    }
                    else
                    {
                        this._logger.LogWarn("No secure transfer files appear exist to import to this APEX system for order ID = {0}", this.OrderIdWithEncryptedAssets);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Exception when importing encrypted order assets for order ID = {0}, exception = {1}", orderid, ex);
            }
        }

        // When the APEX Makeover session is closed, this API will be called (either to cancel a preview or to
        // save a modified order) to ensure that all unencrypted customer assets are deleted (using the Secure
        // Transfer Helper / files exporter code to release the assets that were encrypted by the kiosk host.
        protected int OrderIdWithEncryptedAssets { get; set; }
        /// <summary>
        /// Cleans up the imported files at most once per import, because the ID is reset afterwards
        /// and a second call only logs.
        /// </summary>
        protected void ReleaseEncryptedOrderAssets()
        {
            try
            {
                if (this.OrderIdWithEncryptedAssets > 0)
                {
                    // Force the file exporter to delete the assets that were imported from the encrypted files.
                    SecureTransferHelper sts = new SecureTransferHelper();
                    sts.CleanUpHostSecureTransferFiles(this.OrderIdWithEncryptedAssets);
                    this._logger.LogInfo("Deleted local order assets that were imported using order ID = {0}", this.OrderIdWithEncryptedAssets);
                    this.OrderIdWithEncryptedAssets = -1; // reset the value
                }
                else
                {
                    this._logger.LogInfo("No order assets were imported");
                }
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Exception when releasing encrypted order assets for order ID = {0}, exception = {1}", this.OrderIdWithEncryptedAssets, ex);
            }
        }

        /// <summary>
        /// Follows originalorderid links back to the first order without one. For example, makeover
        /// 120 pointing to 95, where 95 has no link, returns 95. A missing row or any exception
        /// returns the starting ID instead.
        /// </summary>
        private int GetOrderIdWithEncryptedAssets(int orderid)
        {
            int originalOrderIdWithAssets = -1;

            try
            {
                int curOrderIndex = (int)orderid;
                while (originalOrderIdWithAssets < 0)
                {
                    IRow order = (IRow)_BOFactory.GetBO("order", curOrderIndex, false);
                    if (order != null)
                    {
                        int origOriginalCloneOrderId = 0;
                        try
                        { // flag may not be set by kiosk system, but we want to guess that it will be set in the future.
                            // A missing or non-integer attribute throws here and is treated as 0,
                            // which marks this order as the source.
                            origOriginalCloneOrderId = (int)order[_ORDER_ATTR_ORIGINAL_ORDER_ID];
                        }
                        catch (Exception)
                        {
                            origOriginalCloneOrderId = 0;
                        }

                        // if this order has a value for dis flag, than use the value of that flag as the current order id
                        if (origOriginalCloneOrderId > 0)
                        {
                            int origCurOrderIndex = curOrderIndex;
                            curOrderIndex = origOriginalCloneOrderId;
                            this._logger.LogInfo("Order with ID = {0} appears to be a makeover order, using its original order ID = {1} to continue to search for the original order with encrypted assets", origCurOrderIndex, curOrderIndex);
                        }
                        else
                        {
                            originalOrderIdWithAssets = curOrderIndex;
                            this._logger.LogInfo("Order with ID = {0} appears to be the original order with encrypted assets", originalOrderIdWithAssets);
                        }
                    }
                    else
                    {
                        this._logger.LogWarn("No row with order data was returned for order ID = {0}, using the order ID = {1}", curOrderIndex, orderid);
                        originalOrderIdWithAssets = (int)orderid;
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.LogWarn("Exception when getting order ID with encrypted assets, ex = {0}", ex);
                originalOrderIdWithAssets = (int)orderid;
            }

            return originalOrderIdWithAssets;
        }
        #endregion

        #region Flow Controller Manipulation Methods
        /// <summary>
        /// Looks up the flow controller service; returns false, with flow left null or unusable,
        /// when the lookup returns null or throws.
        /// </summary>
        private bool GetFlowController(out ICalbelorFlowController flow)
        {
            flow = null;
            bool retVal = true;
            try
            {
                flow = (ICalbelorFlowController)(RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller"));
                if (flow == null)
                {
                    retVal = false;
                }
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                retVal = false;
                this._logger.LogErr("FormDigitalCaptureController . GetFlowController --> " +
                    string.Format("A COM exception occurred while initializing the flow controller component. (hr = {0})  {1}",
                    comEx.ErrorCode,
                    comEx.ToString()));
            }
            catch (Exception exc)
            {
                retVal = false;
                this._logger.LogErr("FormDigitalCaptureController . GetFlowController --> " +
                        string.Format("A COM exception occurred while initializing the flow controller component. {0}",
                        exc.ToString()));
            }
            return retVal;
        }

        /// <summary>
        /// Needs a configured recipe; placeholders in its path are resolved before use. Returns
        /// false when there is no recipe, no flow controller, or the start call throws, and true
        /// only after StartOrderWithRecipe returns.
        /// </summary>
        private bool StartOrderOnFlow(int orderId)
        {
            string fullRecipePath = null;

            if (_recipe != null)
            {
                fullRecipePath = PathAccessor.Qualify(_recipe);
            }
            else
            {
                this._logger.LogErr("StartOrderOnFlow --> " +
                    string.Format("The makeover recipe is null."));
                return false;
            }

            ICalbelorFlowController flow;
            if (this.GetFlowController(out flow))
            {
                try
                {
                    flow.StartOrderWithRecipe(orderId, false, fullRecipePath);
                }
                catch (Exception exc)
                {
                    this._logger.LogErr("StartOrderOnFlow --> " +
                        string.Format("There was an exception when calling StartOrderWithRecipe on flow.\nOrder ID: {0}\nMessage: {1}",
                        orderId, exc.Message));
                    return false;
                }

                this._logger.LogDebug("StartOrderOnFlow --> Called StartOrderOnFlow on flow!" +
                    string.Format("\norderId: {0}", orderId));

                return true;
            }
            else
            {
                this._logger.LogErr("StartOrderOnFlow --> Unable to get flow to start the order." +
                    string.Format("\norderId: {0}", orderId));
            }

            return false;
        }
        #endregion

        #region Conversion Methods
        /// <summary>
        /// On Finished, the handler removes itself, starts the converted order on the flow using
        /// the event's order ID, and disposes the order row. Every other event is only logged.
        /// </summary>
        protected void cartConversion_OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
        {
            ConvertToOrderEventArgs.ConvertToOrderEventType convEventType = args.EventType;

            string orderId = args.OrderID.ToString();
            int errorCode = args.ErrorCode;
            string prodsToAdd = args.TotalProductsToAdd.ToString();
            string prodsAdded = args.ProductsAdded.ToString();
            string error = errorCode.ToString();
            string eventType = convEventType.ToString();

            if (convEventType == ConvertToOrderEventArgs.ConvertToOrderEventType.Finished)
            {
                ((IConvertToOrder)sender).OnConvertToOrderEvent -= new ConvertToOrderEventHandler(cartConversion_OnConvertToOrderEvent);
                this.StartOrderOnFlow((int)args.OrderID);
                _BOOrder.Dispose();
                _BOOrder = null;
            }
            else
            {
                // For error code 5, each product up to the total to add is checked, and only
                // products whose last error is neither NoError nor UpdatingProduct are logged as
                // warnings.
                if (5 == errorCode)
                {
                    // Indexes the sending cart directly, so it assumes the sender is this
                    // ShoppingCart and holds at least TotalProductsToAdd products.
                    for (int i = 0; i < Convert.ToInt32(prodsToAdd); ++i)
                    {
                        IProductInfo prodAdded = ((ShoppingCart)sender)[i];
                        IConvertProduct convProd = (IConvertProduct)prodAdded;
                        ConversionErrorType prodConvError = convProd.LastConversionError;
                        if (prodConvError != ConversionErrorType.NoError && prodConvError != ConversionErrorType.UpdatingProduct)
                        {
                            this._logger.LogWarn("FormCaptureProgressController . cartConversion_OnConvertToOrderEvent --> Error converting a product. Possible reasons for this error (there may be others): image file missing." +
                                string.Format("\norderId: {0}", orderId) +
                                string.Format("\neventType: {0}", eventType) +
                                string.Format("\nerrorCode: {0}", error) +
                                string.Format("\nProduct error detail: {0}", prodConvError));
                        }
                    }
                }
                else
                {
                    this._logger.LogDebug("FormCaptureProgressController . cartConversion_OnConvertToOrderEvent --> Conversion event recieved." +
                        string.Format("\norderId: {0}", orderId) +
                        string.Format("\neventType: {0}", eventType) +
                        string.Format("\nerrorCode: {0}", error) +
                        string.Format("\nprodsAdded: {0}", prodsAdded) +
                        string.Format("\ntotalProds: {0}", prodsToAdd));
                }
            }
        }
        #endregion
    }
}
