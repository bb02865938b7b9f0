/*
 * Runs a progress screen while an order's shopping cart is filled with print products from the
 * image sources in form state and then converted into that order. DoBegin loads the order object
 * from state and calls UpdateAndConvertShoppingCart. Progress events from a ShoppingCart sender
 * fill the upper half of the bar, and events from any other sender fill the lower half, through
 * RaiseProgressEvent. Cancellation comes from DoCancel or from an OrderCanceled co-worker message,
 * and it sets _cancelled so the next conversion event cancels the cart. DoEnd then navigates with
 * whichever of continue or cancel was set last.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

using Velneto.DPS.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform;
using Velneto.PM.CommonForms;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.RalteVan;
using Velneto.DPS.AppObjects;
using System.Diagnostics;
using LABMANAGERSERVICELib;
using Velneto.RetailPlatform.LabMgr;


namespace Velneto.DPS.EnterOrder
{
	public class FormArchiveCaptureController : FormDPSBaseController, ICancelProgressController, CoWorkerQueueHelper.ICoWorker
	{
		private const string _CFG_RECIPE_KEY = @"EnterOrder\Recipes";
		private const string _CFG_RECIPE_PREVIEW = "WithPreview";
		private const string _CFG_RECIPE_NO_PREVIEW = "WithoutPreview";		
		private string _previewRecipe;
		private string _recipe;

		public event ProgressHandler OnProgress;
		public event ProgressFailureHandler OnProgressFailure;
		public event ProgressRestartHandler OnProgressRestart;

		private const string             _LOGGING_CLASS = "FormArchiveCaptureController";
		private const string             _LOGGING_SOURCE = "DPSCaptureProgress";
		private const string             _LOGGING_SOURCE_LOCKS = "DPSCaptureProgressLocks";
		private const string             _NAVIGATION_IMAGES_CAPTURED = "continue";
		private const string             _NAVIGATION_CANCEL = "cancel";
		/// <summary>
		/// Progress is split between two phases: each raw percentage is halved, and a ShoppingCart
		/// sender adds 50, so each phase's 0–100 covers one half of the bar.
		/// </summary>
		private const int               _COMPONENTS_SHARING_PROGRESS_BAR = 2;
		/// <summary>
		/// Sentinel meaning no order is loaded yet; while the id equals it, DoCancel does not
		/// notify the order flow.
		/// </summary>
		protected const int _ORDER_ID_NULL = -1;

		// Class Data Members
		protected int _currentOrderId = _ORDER_ID_NULL;
		/// <summary>
		/// Created lazily by GetPromisedTime and set back to null when initialisation fails or
		/// throws, so the next call tries again.
		/// </summary>
		private Velneto.RetailPlatform.LabMgr.LabMgrClient _labManager = null;
		private bool                     _cancelled;
		private int                      _lastProgressPercent;
		/// <summary>
		/// Guards the monotonic update of _lastProgressPercent and the setting of _cancelled in
		/// DoCancel.
		/// </summary>
		private object                   _lockDataMembers;

		private LoggingHelper            _logger;
		/// <summary>
		/// Value DoEnd passes to Navigate. Each progress event prepared without error sets it to
		/// continue, and DoCancel sets it to cancel. It stays null until one of them runs.
		/// </summary>
		private string                   _navigateValue;
		
		protected Velneto.DPS.AppObjects.CoWorkerQueueHelper _queueHelper;
		private IBusinessObj _currentOrderBO = null;

		public FormArchiveCaptureController( Navigator navigator ) : base ( navigator )
		{
			_lockDataMembers = new object();
			_navigateValue = null;
			// The helper is given this controller as its co-worker and connected at construction,
			// because DoCancel and the completion handler send messages through it.
			_queueHelper = new Velneto.DPS.AppObjects.CoWorkerQueueHelper(this);
			_queueHelper.ConnectToWorkerQueues();
			EventSeverity level = EventSeverity.Debug;
			// The log level defaults to Debug. A configured name is parsed case-insensitively, and
			// a name that is not an EventSeverity member makes Enum.Parse throw out of the
			// constructor.
			if( Cfg.ValueExists( "DPSLogLevels", _LOGGING_SOURCE ) )
			{
				string s = Cfg.GetString( "DPSLogLevels", _LOGGING_SOURCE );
				level = (EventSeverity)Enum.Parse( typeof(EventSeverity), s, true );
			}
			_logger = new LoggingHelper( _LOGGING_SOURCE, level );

			// Each recipe path is read only when its value exists, so a missing value leaves the
			// field null.
			if (Cfg.ValueExists(_CFG_RECIPE_KEY, _CFG_RECIPE_PREVIEW))
			{
				_previewRecipe = Cfg.GetString(_CFG_RECIPE_KEY, _CFG_RECIPE_PREVIEW, @"{config}\recipe.xml");
			}
			if (Cfg.ValueExists(_CFG_RECIPE_KEY, _CFG_RECIPE_NO_PREVIEW))
			{
				_recipe = Cfg.GetString(_CFG_RECIPE_KEY, _CFG_RECIPE_NO_PREVIEW, @"{config}\recipe.xml");
			}
		}

		public override void HandleTimeout()
		{
			// Do nothing.
		}

		/// <summary>
		/// Handles every convert-to-order event from the cart subscribed in
		/// UpdateAndConvertShoppingCart. It reports product progress, finishes the order on
		/// completion and passes every other event type to HandleCartConversionErrors. Exceptions
		/// are logged here and never reach the cart.
		/// </summary>
		private void cartConversion_OnConvertToOrderEvent( object sender, ConvertToOrderEventArgs args )
		{
			try
			{
				string orderId = args.OrderID.ToString();
				_logger.LogDebug( _LOGGING_CLASS + " . cartConversion_OnConvertToOrderEvent --> Event recieved." +
					string.Format("\nEvent type: {0}", args.EventType.ToString()) );

				// Always check to see if we cancelled out of this form if we did we need to
				// make sure this cart is cancelled right away!  Then return no matter what.
				if ( _cancelled )
				{
					_logger.LogInfo( _LOGGING_CLASS + " . cartConversion_OnConvertToOrderEvent --> Cancelled!" );

					// Tell the shopping cart to cancel itself.
					if ( ( ( Velneto.RetailPlatform.ShoppingCart.ShoppingCart ) sender ).ConversionCancelled == false )
					{
						// ConversionCancelled keeps the cart from being asked to cancel again when
						// more events arrive after cancellation.
						_logger.LogInfo( _LOGGING_CLASS + " . cartConversion_OnConvertToOrderEvent --> Cancelling shopping cart conversion." );
						( ( Velneto.RetailPlatform.ShoppingCart.ShoppingCart ) sender ).CancelConversion();
					}

					return;
				}

				switch ( args.EventType )
				{
					case ConvertToOrderEventArgs.ConvertToOrderEventType.OnConvertProduct:
						// Get the progress details and update the progress bar.
						int prodsAdded = args.ProductsAdded;
						int totProdsToAdd = args.TotalProductsToAdd;

						// For example, 3 of 4 products gives 75, which a ShoppingCart sender turns
						// into 75/2+50 = 87.5, rounded to 88. A value of 100 is left to the
						// completion event. A zero total gives NaN or infinity, which fails the
						// test, so nothing is raised.
						float percent = ( float ) prodsAdded / ( float ) totProdsToAdd * 100.0F;
						if ( percent < 100 )
							RaiseProgressEvent( sender, percent );
						break;
					case ConvertToOrderEventArgs.ConvertToOrderEventType.OnConvertToOrderCompleted:
						// Remove from list.
						( ( IConvertToOrder ) sender ).OnConvertToOrderEvent -= new ConvertToOrderEventHandler( this.cartConversion_OnConvertToOrderEvent );
						// The handler has just been unsubscribed, so no later events from this
						// cart arrive here. The order id, turned into text earlier, is converted
						// back to an int for the worker message.
						_queueHelper.SendMessageToWorker(Convert.ToInt32(orderId), Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerMessage.OrderComplete);
						// Uses the same key format as UpdateAndConvertShoppingCart, so the
						// finished cart is dropped from form state.
						string cartName = "scOrderEntryShoppingCart_" + orderId;
						State.Remove( cartName );
                        // For a ShoppingCart sender, 100 becomes 100/2+50 = 100, which fills the
                        // bar.
                        RaiseProgressEvent(sender, 100);
                        
						break;
					default:
						// Handle conversion errors.
						HandleCartConversionErrors( ( IShoppingCart ) sender, args );
						break;
				}
			} 
			catch( Exception ex )
			{
				_logger.LogErr( "An error occurred while processing a shopping cart convert to order event. {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Handles FillCartUpdate while UpdateAndConvertShoppingCart fills the cart. If e is not a
		/// FillCartUpdateArgs, the cast throws and the error is only logged.
		/// </summary>
		private void cartRack_FillCartUpdate( object sender, EventArgs e )
		{
			try
			{
				FillCartUpdateArgs args = ( FillCartUpdateArgs ) e;
				_logger.LogDebug( _LOGGING_CLASS + " . cartRack_FillCartUpdate --> " +
					string.Format( "Got event.\nTotal: {0}\nAdded: {1}", args._totalProducts, args._productsCreated ) );

				// For example, 5 of 20 products gives 25; when the sender is not a ShoppingCart,
				// RaiseProgressEvent halves this to 12.5 and rounds it to 12.
				float percent = ( float ) args._productsCreated / ( float ) args._totalProducts * 100.0F;
				RaiseProgressEvent( sender, percent );
			} 
			catch( Exception ex )
			{
				_logger.LogErr( "An error occurred while processing a shopping cart fill update event. {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// use the FormState to find the value of an object
		/// </summary>
		/// <param name="stateName"></param>
		/// <param name="obj">output object value if found</param>
		/// <returns>true if object was found and is not null</returns>
		private bool GetObjectFromState( string stateName, out object obj )
		{
			bool retVal = false;
			obj = null;
			try
			{
				// A key that exists but holds null still yields false. Any exception from state
				// access is logged and also yields false.
				if( State.Contains( stateName ) )
				{
					// Get it from state.
					obj = State[stateName];
					if( obj != null ) retVal = true;
				}
			}
			catch( Exception err )
			{
				_logger.LogErr( "An error occurred while getting an object from state. {0}", err.ToString() );
			}

			return retVal;
		}

		/// <summary>
		/// Called for conversion events that are neither product progress nor completion. Only
		/// ErrorConvertingProduct gets per-product detail; every other code is logged at debug
		/// level with the counts.
		/// </summary>
		private void HandleCartConversionErrors( IShoppingCart cart, ConvertToOrderEventArgs args )
		{
			try
			{
				string orderid = args.OrderID.ToString();
				string totalprod = args.TotalProductsToAdd.ToString();
				string prodadd = args.ProductsAdded.ToString();
				string eventtype = args.EventType.ToString();
				ConversionErrorType error = (ConversionErrorType)args.ErrorCode;
				string errorcode = error.ToString();

				if ( error == ConversionErrorType.ErrorConvertingProduct )
				{
					// Parse out the product to give the user some more details.

					// Loop through and get each product not created.
					for ( int i = 0; i < Convert.ToInt32( totalprod ); i++ )
					{
						// Walks the first TotalProductsToAdd cart entries, casting each to
						// IConvertProduct. It warns for each product whose last conversion error
						// is neither success nor NoError.
						IProductInfo product = cart[i];
						IConvertProduct convProduct = ( IConvertProduct ) product;

						ConversionErrorType prodconverr = convProduct.LastConversionError;

						if ( prodconverr != ConversionErrorType.ConversionNoErrorSuccessful &&
							prodconverr != ConversionErrorType.NoError )
						{
							// There's an issue converting this product.  Log all of the details.
							_logger.LogWarn( _LOGGING_CLASS + " . cartConversion_OnConvertToOrderEvent --> " +
								"Error converting a product. Possible reasons for this error (there may be others): image file missing." +
								string.Format( "\norderId: {0}", orderid ) +
								string.Format( "\neventType: {0}", eventtype ) +
								string.Format( "\nerrorCode: {0}", errorcode ) +
								string.Format( "\nProduct error detail: {0}", prodconverr ) );
						}
					}
				}
				else
				{
					// Just show the standard error event being fired.
					_logger.LogDebug( _LOGGING_CLASS + " . HandleCartConversionErrors --> " +
						string.Format( "Conversion event recieved, error code: {0}.", errorcode ) +
						string.Format( "\norderId: {0}", orderid ) +
						string.Format( "\neventType: {0}", eventtype ) +
						string.Format( "\nprodsAdded: {0}", prodadd ) +
						string.Format( "\ntotalProds: {0}", totalprod ) );
				}
			} 
			catch( Exception eventException )
			{
				_logger.LogErr( "An error occurred while handling shopping cart error event. {0}", eventException.ToString() );
			}
		}

		/// <summary>
		/// Clears progress state and leaves through the cancel navigation. It is used when filling
		/// or converting the cart fails.
		/// </summary>
		private void HandleFatalError()
		{
			ResetController();
			Navigate( _NAVIGATION_CANCEL );
		}

		/// <summary>
		/// ShowFailure, ShowMessage and ShowProgressBar all return true, and
		/// InitializeKioskFormView returns a default ViewChange.
		/// </summary>
		public bool ShowFailure()
		{
			return true;
		}

		/// <summary>
		/// Clears any earlier cancellation, then records the order id before the cart work starts.
		/// The cart key, the co-worker message filter and DoCancel all read _currentOrderId.
		/// </summary>
		public void DoBegin()
		{
			_cancelled = false;
			// Get the order
			object curOrder = null;
			StateOrderObject( out curOrder );
			_currentOrderBO = ( IBusinessObj ) curOrder;
			_currentOrderId = ( int ) _currentOrderBO.Id;

			UpdateAndConvertShoppingCart();
		}
		
		/// <summary>
		/// Order matters here: ResetController clears _cancelled, so the flag is set to true only
		/// after the reset. That flag is what makes the next conversion event cancel the cart.
		/// </summary>
		public void DoCancel()
		{
			// Cancel our current running components.
			if( _currentOrderId != _ORDER_ID_NULL )
			{
				_queueHelper.CancelOrderOnFlow( _currentOrderId);
			}

			this._navigateValue = _NAVIGATION_CANCEL;
			ResetController();
			lock( _lockDataMembers )
			{
				_cancelled = true;
			}
		}

		/// <summary>
		/// Navigates only on success, using whatever _navigateValue progress or cancellation set
		/// last.
		/// </summary>
		public void DoEnd( bool bFailure )
		{
			ResetController();

			if( bFailure == false )
			{
				Navigate( _navigateValue );
			}
		}

		public ViewChange InitializeKioskFormView()
		{
			ViewChange view = default( ViewChange );
			return view;
		}

		public string ProgressContext
		{
			get
			{
				return "FormDigitalCaptureProgress";
			}
		}

		/// <summary>
		/// The setter is monotonic under the lock and ignores a lower value, so 60 followed by 40
		/// keeps 60. ResetController writes the field directly to return it to 0.
		/// </summary>
		private int LastProgress
		{
			get
			{
				return _lastProgressPercent;
			}
			set
			{
				lock( _lockDataMembers )
				{
					if( value < _lastProgressPercent )
						return;
					_lastProgressPercent = value;
				}
			}
		}

		private void RaiseProgressEvent( object sender, object args )
		{
			ProgressEventArgs arg = null;

			try
			{
				// what's the percent for the specified argument
				float percent = Convert.ToSingle( args ) / _COMPONENTS_SHARING_PROGRESS_BAR;
				// For example, a ShoppingCart sender with 40 gives 40/2+50 = 70, and any other
				// sender with 40 gives 20.
				float adj = 0;
				if( sender is Velneto.RetailPlatform.ShoppingCart.ShoppingCart )
				{
					adj = 50;
				}

				float totalPercent = percent + adj;
				// Because the value is stored through LastProgress, the event below carries the
				// highest percent seen so far, which need not be this one.
				LastProgress = Convert.ToInt32( Math.Round( totalPercent ) );

				// send to the listeners
				arg = new ProgressEventArgs( LastProgress );

				// Any progress prepared without error marks the run as continuing, so DoEnd then
				// navigates forward.
				_navigateValue      = _NAVIGATION_IMAGES_CAPTURED;
			} 
			catch( Exception eventRaiseException )
			{
				_logger.LogErr( "An error occurred while preparing to raise an OnProgress event. {0}", eventRaiseException.ToString() );
			}

			try
			{
                // The delegate is copied before the null check. An exception from a listener is
                // logged as a warning and not rethrown.
                var tmp = OnProgress;
                if (tmp != null)
                    tmp(this, arg);
			}
			catch( Exception exCallbackThrew )
			{
				_logger.LogWarn( _LOGGING_CLASS + " . RaiseProgressEvent --> " +
					string.Format("Exception calling OnProgress.\nMessage: {0}", exCallbackThrew.Message ) );
			}
		}

		private void ResetController()
		{
			_cancelled = false;
			_lastProgressPercent = 0;
		}

		/// <summary>
		/// Prefers the object under objBoOrder, moving it to objArchiveCaptureOrderBO and removing
		/// the old key, so later lookups find it under the second key. The second key is the
		/// fallback when the first is missing or null.
		/// </summary>
		private bool StateOrderObject(out object orderObj)
		{
			orderObj = null;
			bool bRet = GetObjectFromState("objBoOrder", out orderObj);
			if (!bRet)
			{
				bRet = GetObjectFromState("objArchiveCaptureOrderBO", out orderObj);
				if (!bRet)
					_logger.LogErr( _LOGGING_CLASS + " . StateOrderObject --> " +
						string.Format("Invalid BO in state.") );
			}
			else
			{
				if (!State.Contains("objArchiveCaptureOrderBO"))
					State.Add("objArchiveCaptureOrderBO", orderObj);
				else
					State["objArchiveCaptureOrderBO"] = orderObj;

				State.Remove("objBoOrder");
			}
			return bRet;
		}

		/// <summary>
		/// Fills the cart with products, optionally books a promised time, then starts conversion.
		/// Any failure before ConvertToOrder, or an exception from ConvertToOrder itself, ends in
		/// HandleFatalError.
		/// </summary>
		private void UpdateAndConvertShoppingCart()
		{
			IConvertToOrder incompleteOrder = null;
			try
			{
				GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Enter.");

				// Get the incomplete shopping cart from state.
				object objCart;
				string cartName = "scOrderEntryShoppingCart_" + _currentOrderId.ToString();
				// A missing cart is only logged, so cart is null from here on. If
				// FillCartWithProducts then returns false, the thrown message names the null cart.
				if ( ! GetObjectFromState( cartName, out objCart ) )
				{
					_logger.LogErr( _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Invalid shopping cart in state." );
				}
				IShoppingCart cart = ( IShoppingCart ) objCart;

				GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Got the shopping cart.");
                
				// Get the image sources.
				ArrayList imgSrcs = null;
				// Image sources come from arylstImageSources. They fall back to
				// ArrayListOfAllSourcesForArchiveCD when that key is absent, does not hold an
				// ArrayList, or holds an empty one.
				if ( State.Contains( "arylstImageSources" ) )
				{
					imgSrcs = State["arylstImageSources"] as ArrayList;
				}
				if (imgSrcs == null || imgSrcs.Count == 0)
				{
					if (State.Contains("ArrayListOfAllSourcesForArchiveCD"))
					{
						imgSrcs = State["ArrayListOfAllSourcesForArchiveCD"] as ArrayList;
					}
				}
                
				ArrayList imageEdits = new ArrayList();
				// An ImageSource entry is wrapped in a new ImageEdits, and an ImageEdits entry is
				// kept as it is. Any other entry is dropped.
				for (int images = 0; images < imgSrcs.Count; images++)
				{
					ImageSource src = imgSrcs[images] as ImageSource;
					if (src != null)
					{
						imageEdits.Add(new ImageEdits(src));
					}
					else
					{
						ImageEdits edits = imgSrcs[images] as ImageEdits;
						if (edits != null)
							imageEdits.Add(edits);
					}
				}

				GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Got the image sources.");

				ShoppingCartHelper shopCart = new ShoppingCartHelper(State);

				ImageEdits[] ary = ( ImageEdits[] ) imageEdits.ToArray( typeof( ImageEdits ) );
				shopCart.AddImageSources( ary );

				GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Added image sources to the shopping cart helper.");

				try
				{
					shopCart.FillCartUpdate += new EventHandler( cartRack_FillCartUpdate );
					// cart is passed by ref, so the helper may replace it, and the replacement is
					// the cart converted below.
					bool fillCartResult = shopCart.FillCartWithProducts(ref cart);
					if ( false == fillCartResult )
					{
						// The message tells apart a null cart, an empty image list and other
						// failures. The catch below wraps the exception, and the outer catch turns
						// it into HandleFatalError.
						String error = "";
						if ( null == cart )
						{
                            error = string.Format("Unable to update the shopping cart with real print products. The cart provided is null. ");
						}
                        else if ( 0 >= ary.Length )
                        {
                            error = string.Format("Unable to update the shopping cart with real print products. There are no image sources. ");
                        }
                        else
                        {
                            error = string.Format("Unable to update the shopping cart with real print products. ");
                        }
                        throw new Exception(error);
					}
					shopCart.FillCartUpdate -= new EventHandler( cartRack_FillCartUpdate );
				}
				catch ( Exception ex)
				{
					throw new Exception("Caught an exception from FillCartWithProducts", ex);
				}
				// The lab manager booking runs before conversion, so a ticket number it obtains is
				// already on the order row and the cart attribute.
				if ( SetupPCMHelper.EnablePromisedTime )
				{
					GetPromisedTime( cart );
				}

				// Send the shopping cart off to be converted.
				incompleteOrder = ( IConvertToOrder ) cart;
				// Subscribed before ConvertToOrder is called so that no conversion event is
				// missed.
				incompleteOrder.OnConvertToOrderEvent += new ConvertToOrderEventHandler( cartConversion_OnConvertToOrderEvent );

				GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Signed up for conversion events.");

			}
			catch ( Exception ex )
			{
				_logger.LogErr( "An error occurred while updating the shopping cart. {0}", ex.ToString() );
				HandleFatalError();
				return;
			}

			try
			{
				// Started outside the first try so its failure gets its own log message. The Exit
				// log is written either way.
				incompleteOrder.ConvertToOrder(_currentOrderBO);
			}
			catch ( Exception convEx )
			{
				_logger.LogErr( _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " +
					string.Format("Caught an exception converting the shopping cart to an order.\nMessage: {0}", convEx.Message ) );
				HandleFatalError();
			}
			GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Debug, EventCategory.Undefined, _LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> Exit.");
		}

		/// <summary>
		/// Creates the lab manager client once and asks for a ticket number and pickup times at the
		/// order's stored priority. It writes the ticket number to the order row and the cart's
		/// ordernumber attribute, then confirms. It returns false on any failure before the write;
		/// a failed confirmation is only logged.
		/// </summary>
		private bool GetPromisedTime( IShoppingCart cart )
		{
			try
			{
				if ( _labManager == null )
				{
					_labManager = new LabMgrClient();
					if ( !_labManager.Init() )
					{
						_logger.LogErr( "Couldn't initialize the Lab Manager Client." );
						_labManager = null;
					}
				}
			}
			catch ( Exception ex )
			{
				_logger.LogErr( "Exception occurred while initializing the Lab Manager Client. {0}", ex.ToString() );
				_labManager = null;
			}

			try
			{
				if ( _labManager == null )
					return false;

				string ticketNumber = null;
				IBOFactory boFactory = new BOFactory();
				// Loads the Order row by id to read prioritylevel, which OrderRequestWithCart
				// receives by ref together with ticketNumber.
				IRow objRow = ( IRow ) boFactory.GetBO( "Order", _currentOrderId, true );
				if ( objRow == null )
				{
					_logger.LogErr( "Couldn't get the order business object for order with ID = {0}.", _currentOrderId );
					return false;
				}
				int priorityLevel = ( int ) objRow["prioritylevel"];
				Velneto.RetailPlatform.LabMgr.PickupTimeData[] pickupTimes = null;

				RpLmResult result = _labManager.OrderRequestWithCart( _currentOrderId, cart, ref ticketNumber,
					ref priorityLevel, ref pickupTimes );
				if ( result != RpLmResult.rpLmResultOk )
				{
					_logger.LogErr( "Lab Manager failed to calculate a pickup time for order with id = {0}. result = {1}",
						_currentOrderId, result.ToString() );
					return false;
				}

				// update order bo with ordernumber
				objRow["ordernumber"] = ticketNumber;
				objRow.Update();

				// set attribute in cart.
				cart.SetAttribute( "ordernumber", ticketNumber );

				if ( !_labManager.ConfirmOrder( ticketNumber, RpLmSegmentation.rpLmSegmentationDefault ) )
				{
					_logger.LogErr( "Call to ConfirmOrder() on the Lab Manager failed for order with id = {0}.",
						_currentOrderId );
				}
			}
			catch ( Exception ex )
			{
				_logger.LogErr( "Exception occurred while getting a pickup time from the Lab Manager for order with ID = {0}. {1}",
					_currentOrderId, ex.ToString() );
				return false;
			}
			return true;
		}

		public void SetViewSettings( ViewSettings settings )
		{
		}

		public bool ShowMessage()
		{
			return true;
		}

		public bool ShowProgressBar()
		{
			return true;
		}

		/// <summary>
		/// Returns the order id from StateOrderObject, leaving the sentinel when no order object is
		/// found. Like that method, it moves objBoOrder to the archive key as a side effect.
		/// </summary>
		private bool StateOrderID( out int orderId )
		{
			orderId = _ORDER_ID_NULL;
			object orderObj;
			bool bRet = StateOrderObject( out orderObj );
			if ( !bRet )
				_logger.LogErr( _LOGGING_CLASS + " . StateOrderID --> " +
					string.Format( "Invalid BO in state." ) );
			if ( orderObj != null )
				orderId = ( int ) ( ( IBusinessObj ) orderObj ).Id;
			return bRet;
		}

		/// <summary>
		/// Handles co-worker queue messages. Only messages for the current order are removed from
		/// the queue, and among those only OrderCanceled acts, by calling DoCancel.
		/// </summary>
		public void NewMessage( Velneto.RetailPlatform.RPMonitorWorker.MessagingHelper msgHelper, Velneto.RetailPlatform.RPMonitorWorker.MessageReceivedEventArgs args )
		{
			try
			{
				Velneto.RetailPlatform.RPMonitorWorker.QueueHelperMessage queueHelperMessage = (Velneto.RetailPlatform.RPMonitorWorker.QueueHelperMessage)args._message;
				string messageId = queueHelperMessage._msgId;

				Velneto.RetailPlatform.RPMonitorWorker.EventForCoWorkers eventForCoWorkers = (Velneto.RetailPlatform.RPMonitorWorker.EventForCoWorkers)queueHelperMessage._msg;
				Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent coWorkerEvent = eventForCoWorkers.Event;
				int orderID = eventForCoWorkers.OrderID;

				_logger.LogDebug( _LOGGING_CLASS + " . NewMessage --> " +
					string.Format( "Message ID: {0}.  Order ID: {1}.  Event: {2}.", messageId, orderID, coWorkerEvent.ToString() ) );

				// A message for another order is not removed from the queue; it is left there
				// after a 100 ms pause.
				if( orderID != _currentOrderId )
				{
					// This shouldn't happen, but we'll protect against it.
					System.Threading.Thread.Sleep( 100 );
					_logger.LogDebug( _LOGGING_CLASS + " . NewMessage --> " +
						string.Format("Unknown order ID.\nCurrent Order ID: {0}\nMessage Order ID: {1}\nEvent: {2}", _currentOrderId, orderID, coWorkerEvent.ToString()) );
					return;
				}

				// Message is intended for us - remove it
				_queueHelper.RemoveMessage(messageId);

				switch( coWorkerEvent )
				{
					case Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent.OrderCanceled :
						DoCancel();
						break;
					default:
						_logger.LogDebug( _LOGGING_CLASS + " . NewMessage --> " +
							string.Format("This event ({0}) will be ignored.", coWorkerEvent.ToString() ) );
						break;
				}
			}
			catch ( Exception msgEx )
			{
				_logger.LogErr( "An error occurred while processing a new message. {0}", msgEx.ToString() );
			}
		}
    }
}
