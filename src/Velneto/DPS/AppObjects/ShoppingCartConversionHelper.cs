/*
 * Fills a shopping cart with products from image sources and converts it into an order, reporting
 * one ConversionResult to subscribers of OnConversionComplete. A caller sets Cart, OrderBO and,
 * for UpdateAndConvertShoppingCart, Sources, then calls UpdateAndConvertShoppingCart or
 * ConvertShoppingCart. Each of these registers the helper in a static dictionary keyed by order
 * ID. When promised time is enabled, it asks the Lab Manager for an order number, then subscribes
 * to the cart's conversion events and starts ConvertToOrder. The run ends on the cart's Complete
 * or Error event, a delete request, missing inputs or an exception: OnConversionComplete is
 * raised, then CleanUpForExit unhooks events and drops the dictionary entry. A delete arrives
 * through the owner's OnDeleteOrder event and sets a flag that is checked after filling and on
 * each conversion event.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.LabMgr;
using LABMANAGERSERVICELib;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.AppObjects
{
    // DPS Shopping Cart Conversion helper - This helper does all of the
    // conversion setup work for an order: it fills the shopping cart with products,
    // converts it next to the order, and reports the result via OnConversionComplete.
    public class ShoppingCartConversionHelper
    {
        // Logging variables
        private const string _LOGGING_SOURCE = "DPSShoppingCartConversionHelper";
        private const string _LOGGING_CLASS  = "ShoppingCartConversionHelper";
        /// <summary>
        /// Sentinel held by OrderID until OrderBO is set; GetPromisedTime returns false while
        /// _orderId still holds it, and a helper started without an order registers itself in
        /// ActiveOrders under -1.
        /// </summary>
        private const int    _NO_ORDER_ID    = -1;

        private IShoppingCart						_cart           = null;
        /// <summary>
        /// Set by DeleteOrder when the owner announces deletion of this order; CreateConvertCart
        /// checks it once after filling, and the conversion event handler checks it on every event,
        /// turning either into a Deleted result.
        /// </summary>
        private bool								_delete			= false;
        /// <summary>
        /// Guards the write of _delete in DeleteOrder, which runs on whatever thread raises the
        /// owner's OnDeleteOrder event.
        /// </summary>
        private Object                              _lockData       = new Object();
        private LoggingHelper                       _log            = null;
        private IBusinessObj                        _orderBO        = null;
        private int                                 _orderId        = _NO_ORDER_ID;
        private IConversionOwner                    _owner          = null;
        private object[]                            _sources        = null;
        /// <summary>
        /// UI process state handed to ShoppingCartHelper when filling the cart; it stays null when
        /// the one-argument constructor is used.
        /// </summary>
        private State                    _state = null;
        /// <summary>
        /// Created on the first GetPromisedTime call and reused after that; it is reset to null
        /// whenever Init fails or throws, so the next call tries to initialise it again.
        /// </summary>
        private LabMgrClient _labManager = null;

        public ShoppingCartConversionHelper(IConversionOwner owner)
        {
            // The owner is kept so that CleanUpForExit can later remove the same DeleteOrder
            // handler that this constructor adds.
            _owner = owner;

            _owner.OnDeleteOrder += new DeleteOrderHandler(DeleteOrder);
        }

        /// <summary>
        /// Same as the one-argument constructor, but also keeps the UI process state that
        /// CreateConvertCart passes to ShoppingCartHelper.
        /// </summary>
        public ShoppingCartConversionHelper(IConversionOwner owner, Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            _owner = owner;

            _owner.OnDeleteOrder += new DeleteOrderHandler(DeleteOrder);

            _state = state;
        }
        // Active orders
        public class ActiveOrder
        {
            /// <summary>
            /// An ActiveOrder pairs a running helper with the thread that called
            /// UpdateAndConvertShoppingCart or ConvertShoppingCart, and is stored as the value
            /// under the order ID in ActiveOrders.
            /// </summary>
            private ShoppingCartConversionHelper  _helper = null;
            private Thread                        _thread = null;

            public ActiveOrder(ShoppingCartConversionHelper helper, Thread thread)
            {
                _helper    = helper;
                _thread    = thread;
            }

            public ShoppingCartConversionHelper Helper
            {
                get{return _helper;}
            }

            public Thread MyThread
            {
                get{return _thread;}
            }
        }

        /// <summary>
        /// Static, so every helper in the process shares it: keys are order IDs and values are
        /// ActiveOrder entries. Every add and remove in this class locks SyncRoot, so helpers on
        /// different threads can register and unregister concurrently.
        /// </summary>
        private static HybridDictionary _activeOrders = new HybridDictionary();
        private static HybridDictionary ActiveOrders
        {
            get{return _activeOrders;}
        }

        /// <summary>
        /// Ends a run. Given a cart, it cancels the cart's conversion and unhooks this helper's
        /// event handler. It then unhooks DeleteOrder from the owner and removes OrderID from
        /// ActiveOrders. Removing a freshly created delegate works because delegate removal matches
        /// by target and method, not by instance. Exceptions are logged and swallowed, so cleanup
        /// does not throw to its caller.
        /// </summary>
        private void CleanUpForExit(IShoppingCart cart)
        {
            try
            {
                // Cancel conversion and unregister for events
                if((null != cart) && (cart is IConvertToOrder))
                {
                    // The inner try keeps a failure in CancelConversion from skipping the owner
                    // unhook and the dictionary removal below.
                    try
                    {
                        ((IConvertToOrder)cart).CancelConversion();
                        ((IConvertToOrder)cart).OnConvertToOrderEvent -= new ConvertToOrderEventHandler(cartConversion_OnConvertToOrderEvent);
                    }
                    catch(Exception e)
                    {
                        Log.LogErr(_LOGGING_CLASS + " . CleanUpForExit --> " + string.Format("Caught an exception cancelling cart conversion.\nMessage: {0}",  e.Message));
                    }
                }


                // We don't care about OnDeleteOrders events anymore.
                _owner.OnDeleteOrder -= new DeleteOrderHandler(DeleteOrder);

                // Remove us from the active order list
                lock(ActiveOrders.SyncRoot)
                {
                    if(ActiveOrders.Contains(OrderID))
                    {
                        ActiveOrders.Remove(OrderID);
                    }
                }
            }
            catch(Exception e)
            {
                Log.LogErr(_LOGGING_CLASS + " . CleanUpForExit --> " + string.Format("Caught an exception.\nMessage: {0}", e.Message));
            }
        }

        /// <summary>
        /// Fills Cart through ShoppingCartHelper and then picks one of three outcomes. It reports
        /// Deleted if the order was deleted meanwhile and Failed if filling did not succeed;
        /// otherwise it starts conversion, and the final result arrives through
        /// cartConversion_OnConvertToOrderEvent. The delete check comes first, so a deleted order
        /// reports Deleted even when filling also failed.
        /// </summary>
        private void CreateConvertCart()
        {
            //
            // Fill in shopping cart with products
            //
            bool filled = false;
            // An exception while filling is only logged; filled stays false, and the Failed branch
            // below reports it.
            try
            {
                ShoppingCartHelper cartHelper = new ShoppingCartHelper(_state);
                cartHelper.AddImageSources(this.Sources);
                IShoppingCart cart = this.Cart;
                filled = cartHelper.FillCartWithProducts(ref cart);
            }
            catch(Exception e)
            {
                Log.LogErr(_LOGGING_CLASS + " . CreateConvertCart --> " + string.Format("Caught exception filling the shopping cart.\nMessage: {0}",  e.Message));
            }

            //
            // If the order was deleted, don't bother converting it
            //
            if(_delete)
            {
                Log.LogDebug(_LOGGING_CLASS + " . CreateConvertCart --> " + string.Format("Order is deleting before conversion.\nOrder ID: {0}", OrderID.ToString()));
                RaiseOnConversionComplete(ConversionResult.Deleted);
                // No cart is passed because conversion never started, so there is nothing to
                // cancel or unhook.
                CleanUpForExit(null);
            }

            else if (!filled)
            {
                // Failed here covers both a false return from FillCartWithProducts and an
                // exception thrown while filling.
                RaiseOnConversionComplete(ConversionResult.Failed);
                CleanUpForExit(null);
            }

            else
            {
                // try to get the promised time for the order.
                if (SetupPCMHelper.EnablePromisedTime)
                {
                    // The returned bool is not checked, so a Lab Manager failure never stops the
                    // conversion; on success the cart already carries the order number attribute
                    // before ConvertToOrder runs.
                    GetPromisedTime();
                }

                //
                // Convert the shopping cart
                //
                IConvertToOrder cartConversion = this.Cart as IConvertToOrder;
                // Subscribing before calling ConvertToOrder lets events raised during that call
                // reach the handler.
                cartConversion.OnConvertToOrderEvent += new ConvertToOrderEventHandler(cartConversion_OnConvertToOrderEvent);
                try
                {
                    cartConversion.ConvertToOrder(this.OrderBO);
                }
                catch (Exception e)
                {
                    Log.LogErr(_LOGGING_CLASS + " . CreateConvertCart --> " + string.Format("Caught exception converting shopping cart.\nMessage: {0}", e.Message));
                    RaiseOnConversionComplete(ConversionResult.Failed);
                    // Here the cart is passed, so its conversion is cancelled and the handler
                    // subscribed just above is removed.
                    CleanUpForExit(this.Cart);
                }
            }
        }

        /// <summary>
        /// Handler for the owner's OnDeleteOrder event; requests for other order IDs are ignored
        /// because every helper subscribed to the owner hears every deletion.
        /// </summary>
        private void DeleteOrder(object sender, int orderId)
        {
            if(orderId == OrderID)
            {
                lock(_lockData)
                {
                    _delete = true;
                }
            }
        }

        /// <summary>
        /// Subscriber exceptions are caught and logged so that the CleanUpForExit call following
        /// every use of this method still runs; the debug line is written whether or not anyone is
        /// subscribed.
        /// </summary>
        private void RaiseOnConversionComplete(ConversionResult result)
        {
            try
            {
                if(null != this.OnConversionComplete)
                {
                    OnConversionComplete(this, result);
                }
            }
            catch(Exception e)
            {
                Log.LogErr(_LOGGING_CLASS + " . RaiseOnConversionComplete --> " + string.Format("Caught an exception raising OnConversionComplete.\nMessage: {0}",  e.Message));
            }
            Log.LogDebug(_LOGGING_CLASS + " . RaiseOnConversionComplete --> " + string.Format("Conversion finished.\nOrder ID: {0}\nStatus: {1}",  OrderID.ToString(), result.ToString()));
        }

        //------------------------------------------------------------------------------
        // Event Handlers
        //------------------------------------------------------------------------------

        private void cartConversion_OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
        {
            //
            // If the order was deleted, don't bother converting it
            //
            if(_delete)
            {
                // A delete is honoured on any event type, including progress events, and the
                // sender cart is passed to CleanUpForExit so the running conversion is cancelled.
                Log.LogDebug(_LOGGING_CLASS + " . cartConversion_OnConvertToOrderEvent --> " + string.Format("Order is deleting during conversion.\nOrder ID: {0}", OrderID.ToString()));
                RaiseOnConversionComplete(ConversionResult.Deleted);
                CleanUpForExit((IShoppingCart)sender);
                return;
            }

            //
            // Setup logging information
            //
            ConvertToOrderEventArgs.ConvertToOrderEventType type   = args.EventType;
            // These values are turned into strings up front only for the log messages below;
            // totalProds is parsed back to an int to bound the error scan.
            string orderId       = args.OrderID.ToString();
            int    errorCode     = args.ErrorCode;

            string totalProds    = args.TotalProductsToAdd.ToString();
            string prodsAdded    = args.ProductsAdded.ToString();
            string errString     = errorCode.ToString();
            string eventTypeStr  = type.ToString();

            // Only the Complete and Error cases set bRaiseEvent, so TransferFile and unknown event
            // types leave the conversion running and the helper registered.
            bool bRaiseEvent = false;
            ConversionResult result = ConversionResult.None;

            //
            // Handle the event
            //
            switch(type)
            {
                // Conversion Completion
                case ConvertToOrderEventArgs.ConvertToOrderEventType.Complete:
                    bRaiseEvent = true;
                    result      = ConversionResult.Succeeded;
                    ((IConvertToOrder)sender).OnConvertToOrderEvent -= new ConvertToOrderEventHandler(cartConversion_OnConvertToOrderEvent);
                    break;

                // Conversion Error
                case ConvertToOrderEventArgs.ConvertToOrderEventType.Error:
                    bRaiseEvent = true;
                    result      = ConversionResult.Failed;

                    // Look for the 'File transfer/conversion input error', meaning one of the image files is missing
                    if(5 == errorCode)
                    {
                        // Walks every product index from 0 up to TotalProductsToAdd minus one;
                        // with 3 products it checks indices 0, 1 and 2. The sender is cast to the
                        // concrete ShoppingCart to use its indexer.
                        for(int index=0; index < Convert.ToInt32(totalProds); ++index)
                        {
                            IProductInfo prodInfo = (IProductInfo)((ShoppingCart)sender)[index];
                            IConvertProduct cvtProd = prodInfo as IConvertProduct;
                            ConversionErrorType convError = ((IConvertObject)cvtProd).LastConversionError;

                            // Products reporting no error or a checksum verification error are not
                            // logged; any other LastConversionError produces one warning per
                            // product.
                            if(convError != ConversionErrorType.CheckSumVerificationError && convError != ConversionErrorType.None)
                            {
                                Log.LogWarn(_LOGGING_CLASS + @" . cartConversion_OnConvertToOrderEvent --> Error converting a product. Possible reasons for this error (there may be others): image file missing." +
                                    string.Format("\norderId: {0}", orderId) +
                                    string.Format("\neventType: {0}", eventTypeStr) +
                                    string.Format("\nerrorCode: {0}", errString) +
                                    string.Format("\nProduct error detail: {0}", convError));
                            }
                        }
                    }
                    // Otherwise log a general error
                    else
                    {
                        Log.LogDebug(_LOGGING_CLASS + @" . cartConversion_OnConvertToOrderEvent --> Conversion event recieved." +
                            string.Format("\norderId: {0}", orderId) +
                            string.Format("\neventType: {0}", eventTypeStr) +
                            string.Format("\nerrorCode: {0}", errString) +
                            string.Format("\nprodsAdded: {0}", prodsAdded) +
                            string.Format("\ntotalProds: {0}", totalProds));
                    }
                    break;

                // Image Conversion
                case ConvertToOrderEventArgs.ConvertToOrderEventType.TransferFile:
                    // File transfer progress events need no action and write no log line.
                    break;

                default:
                    Log.LogInfo(_LOGGING_CLASS + @" . cartConversion_OnConvertToOrderEvent --> Default conversion event recieved." +
                        string.Format("\norderId: {0}",    orderId) +
                        string.Format("\neventType: {0}",  eventTypeStr) +
                        string.Format("\nerrorCode: {0}",  errString) +
                        string.Format("\nprodsAdded: {0}", prodsAdded) +
                        string.Format("\ntotalProds: {0}", totalProds));
                    break;
            }

            //
            // Only raise this event if we hit any complete or error condition
            //
            if(bRaiseEvent)
            {
                // The result is raised before cleanup, so the order's entry is still in
                // ActiveOrders while subscribers handle it.
                RaiseOnConversionComplete(result);
                CleanUpForExit(null);
            }
        }

        //------------------------------------------------------------------------------
        // Events
        //------------------------------------------------------------------------------

        public event ConversionCompleteHandler OnConversionComplete;

        //------------------------------------------------------------------------------
        // Enumerations
        //------------------------------------------------------------------------------

        public enum ConversionResult
        {
            /// <summary>
            /// Numeric values follow declaration order: Deleted 0, Failed 1, None 2, Succeeded 3,
            /// Complete_WithSustainedErrors 4. Complete_NoErrors and Complete_WithErrors are
            /// aliases equal to 3 and 1, so they compare equal to Succeeded and Failed, and
            /// ToString may print either name.
            /// </summary>
            Deleted = 0,
            Failed,
            /// <summary>
            /// None is the event handler's starting value; this class never passes it to
            /// RaiseOnConversionComplete.
            /// </summary>
            None,
            Succeeded,
            Complete_WithSustainedErrors,       // converted, errors kept with the order (161 FormDigitalCaptureController2)
            Complete_NoErrors = Succeeded,
            Complete_WithErrors = Failed
        }

        //------------------------------------------------------------------------------
        // Interfaces
        //------------------------------------------------------------------------------

        public interface IConversionOwner
        {
            /// <summary>
            /// Raising OnDeleteOrder with an order ID tells every helper subscribed to that owner
            /// to abandon the conversion of that order.
            /// </summary>
            event DeleteOrderHandler OnDeleteOrder;
        }

        //------------------------------------------------------------------------------
        // Properties
        //------------------------------------------------------------------------------

        // Shopping cart which you would like to convert
        public IShoppingCart Cart
        {
            get{ return _cart; }
            set{ _cart = value; }
        }

        // Lazily created log helper
        public LoggingHelper Log
        {
            get
            {
                // Built on first access. The severity comes from the DPSLogLevels config section
                // under the key _LOGGING_SOURCE, matched case-insensitively against EventSeverity
                // names, and defaults to Informational when the key is absent; a value that names
                // no member makes Enum.Parse throw.
                if (_log == null)
                {
                    EventSeverity logEventSeverity = EventSeverity.Informational;

                    if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
                    {
                        string severity = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
                        logEventSeverity = (EventSeverity)System.Enum.Parse(typeof(EventSeverity), severity, true);
                    }

                    _log = new LoggingHelper(_LOGGING_SOURCE, logEventSeverity);
                }
                return _log;
            }
            // Assigning a helper replaces the lazily built one, and assigning null makes the next
            // read build it again.
            set { _log = value; }
        }

        // Order next to which you would like to convert the shopping cart.
        // NOTE: must set this prior to calling ConvertShoppingCart.
        public IBusinessObj OrderBO
        {
            get{ return _orderBO; }
            set
            {
                // Setting the order also caches its Id as OrderID, which keys ActiveOrders and
                // filters deletion requests, so it must be set before a conversion starts.
                _orderBO = value;
                _orderId = (int)OrderBO.Id;
            }
        }

        // ID of the order that is currently being converted.
        public int OrderID
        {
            get{ return _orderId; }
        }

        /// <summary>
        /// Returns a snapshot of the order IDs registered by running helpers in this process; later
        /// additions or removals do not change the returned array. The copy into int[] works
        /// because every key is a boxed int OrderID.
        /// </summary>
        public static int[] OrderIDs
        {
            get
            {
                ICollection keysTmp = ActiveOrders.Keys;
                int[] keys = new int[ActiveOrders.Keys.Count];
                keysTmp.CopyTo(keys, 0);
                return keys;
            }
        }

        public  object[]    Sources
        {
            get { return _sources;}
            set { _sources=value; }
        }

        //------------------------------------------------------------------------------
        // Public Methods
        //------------------------------------------------------------------------------

        // This call fills and converts the shopping cart on the calling thread.
        // The AppObject user will be informed of the state of the conversion via the
        // OnConversionComplete event.
        //
        // Clients of this AppObject must set the Cart, OrderBO, and Sources
        // properties prior to calling this method.
        //
        // Possible Return Values/Exceptions: None
        public void  UpdateAndConvertShoppingCart()
        {
            //
            // Update active order list
            //
            try
            {
                // Registration happens before the inputs are checked, so each failure path below
                // ends in CleanUpForExit, which removes the entry again. If OrderID is already
                // registered, Add throws; that is logged, and the conversion still goes ahead.
                lock(ActiveOrders.SyncRoot)
                {
                    ActiveOrder a = new ActiveOrder(this, Thread.CurrentThread);
                    ActiveOrders.Add(OrderID, a);
                }
            }
            catch(Exception e)
            {
                Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Caught an exception while adding a thread to dictionary.\nMessage: {0}",  e.Message));
            }

            //
            // Ensure that we have all of the requried components to perform the conversion
            //
            if((null == Cart) || (null == OrderBO) || (null == Sources))
            {
                // Sources is required here because CreateConvertCart fills the cart from it;
                // ConvertShoppingCart skips that check because it expects an already filled cart.
                Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Not all of the needed components exist."));
                RaiseOnConversionComplete(ConversionResult.Failed);
                CleanUpForExit(null);
            }
            else
            {
                Log.LogDebug(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Starting to convert order.\nOrder ID: {0}",  OrderID.ToString()));

                // Create the shopping cart and convert it
                try
                {
                    // Outcomes, including failure and deletion, are reported by CreateConvertCart
                    // itself; the catch below only logs.
                    CreateConvertCart();
                }
                catch(Exception e)
                {
                    Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Caught an exception while create / converting cart.\nMessage: {0}",  e.Message));
                }
            }
        }

        // This call converts the already filled shopping cart on the calling thread.
        // The AppObject user will be informed of the state of the conversion via the
        // OnConversionComplete event.
        //
        // Clients of this AppObject must set the Cart and OrderBO
        // properties prior to calling this method.
        //
        // Possible Return Values/Exceptions: None
        public void  ConvertShoppingCart()
        {
            //
            // Update active order list
            //
            try
            {
                // Registration and input checks match UpdateAndConvertShoppingCart, except that
                // Sources is not needed because the cart is not filled here.
                lock(ActiveOrders.SyncRoot)
                {
                    ActiveOrder a = new ActiveOrder(this, Thread.CurrentThread);
                    ActiveOrders.Add(OrderID, a);
                }
            }
            catch(Exception e)
            {
                Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Caught an exception while adding a thread to dictionary.\nMessage: {0}",  e.Message));
            }

            //
            // Ensure that we have all of the requried components to perform the conversion
            //
            if((null == Cart) || (null == OrderBO))
            {
                Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Not all of the needed components exist."));
                RaiseOnConversionComplete(ConversionResult.Failed);
                CleanUpForExit(null);
            }
            else
            {
                Log.LogDebug(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Starting to convert order.\nOrder ID: {0}",  OrderID.ToString()));

                // Convert the shopping cart
                try
                {

                    // try to get the promised time for the order.
                    if (SetupPCMHelper.EnablePromisedTime)
                    {
                        // As in CreateConvertCart, the result is ignored, and conversion goes on
                        // whatever the Lab Manager returns.
                        GetPromisedTime();
                    }

                    IConvertToOrder cartConversion = this.Cart as IConvertToOrder;
                    cartConversion.OnConvertToOrderEvent += new ConvertToOrderEventHandler(cartConversion_OnConvertToOrderEvent);
                    try
                    {
                        cartConversion.ConvertToOrder(this.OrderBO);
                    }
                    catch (Exception e)
                    {
                        Log.LogErr(_LOGGING_CLASS + " . CreateConvertCart --> " + string.Format("Caught exception converting shopping cart.\nMessage: {0}", e.Message));
                        RaiseOnConversionComplete(ConversionResult.Failed);
                        CleanUpForExit(this.Cart);
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr(_LOGGING_CLASS + " . UpdateAndConvertShoppingCart --> " + string.Format("Caught an exception while create / converting cart.\nMessage: {0}", e.Message));
                    // This outer catch covers exceptions raised before ConvertToOrder, such as
                    // from GetPromisedTime, or from a cart that does not implement IConvertToOrder
                    // and so leaves cartConversion null.
                    RaiseOnConversionComplete(ConversionResult.Failed);
                    CleanUpForExit(this.Cart);
                }
            }
        }

        /// <summary>
        /// Asks the Lab Manager for an order number for this order and cart, stores it on the order
        /// row and the cart, and confirms the order. It returns false when the client cannot be
        /// initialised, OrderBO was never set, Cart is null, the order row is missing, the request
        /// does not return LM_OK, or anything throws. A failed confirm is only logged, and the
        /// method still returns true.
        /// </summary>
        private bool GetPromisedTime()
        {
            //Initialize the Lab Manager Client.
            try
            {
                if (null == _labManager)
                {
                    _labManager = new LabMgrClient();
                    if (!_labManager.Init())
                    {
                        Log.LogErr("Couldn't initialize the Lab Manager Client.");
                        _labManager = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", ex.ToString());
                _labManager = null;
            }

            try
            {
                if ((null == _labManager) || (_NO_ORDER_ID == _orderId) || (null == _cart))
                {
                    return false;
                }

                string orderNumberOut = null;
                IBOFactory orderFactory = new BOFactory();
                // Loads the order by ID as an IRow so its columns can be read and written by name.
                IRow orderRow = (IRow)orderFactory.GetBO("Order", _orderId, true);
                if (null == orderRow)
                {
                    Log.LogErr("Couldn't get the order business object for order with ID = {0}.", _orderId);
                    return false;
                }
                // The stored priority is passed by reference, so the Lab Manager may hand back a
                // different value; that returned value is not written anywhere.
                int priorityLevel = (int)orderRow["prioritylevel"];
                //We don't need to do anything with the pickup times out data.
                PickupTimeData[] pickupTimesOut = null;

                RpLmResult result = _labManager.OrderRequestWithCart((long)_orderId, _cart, ref orderNumberOut, ref priorityLevel, ref pickupTimesOut);
                if (RpLmResult.LM_OK != result)
                {
                    Log.LogErr("Lab Manager failed to calculate a pickup time for order with id = {0}. result = {1}", _orderId, result.ToString());
                    return false;
                }

                //Set the order number in the business object, and then confirm the time on the Lab Manager.
                orderRow["ordernumber"] = orderNumberOut;
                ((IBusinessObj)orderRow).Update();

                // The order number goes to both the database row and the cart, so the conversion
                // that follows sees it on the cart.
                _cart.SetAttribute("ordernumber", orderNumberOut);

                // Confirmation runs only after the number has been saved, so an unconfirmed order
                // still keeps its number.
                if (!_labManager.ConfirmOrder(orderNumberOut, RpLmSegmentation.ONLINE_DPS6000))
                {
                    Log.LogErr("Call to ConfirmOrder() on the Lab Manager failed for order with id = {0}.", _orderId);
                    //We aren't quiting just because we can't confirm the order, but it may lead to some strange production issues.
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Exception occurred while getting a pickup time from the Lab Manager for order with ID = {0}. {1}", _orderId, e.ToString());
                return false;
            }

            return true;
        }
    }
}
