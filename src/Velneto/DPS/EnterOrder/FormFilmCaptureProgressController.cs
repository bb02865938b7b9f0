#region

using System;
using System.Collections;
using System.Threading;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

#endregion

#pragma warning disable 1591

namespace Velneto.DPS.EnterOrder;

public class FormFilmCaptureProgressController
    : Velneto.DPS.ManageOrders.FormDPSBaseController, ICaptureComplete, CoWorkerQueueHelper.ICoWorker
{
    #region Members

    private IFileCaptureDevice _capturedevice;

    private LoggingHelper _logger;

    //counter for scaling of progress bar
    private const int ACQUIRINGIMAGESFUDGEFACTOR = 30;
    private const int CONVERTINGSCFUDGEFACTOR = 70;

    #endregion

    #region Constants

    protected const string _CFG_MESSAGE_QUEUES = @"EnterOrder\Queues";
    protected const string _CFG_MESSAGE_QUEUE_TO_WORKER = "ToWorker";
    protected const string _CFG_MESSAGE_QUEUE_FROM_WORKER = "FromWorker";
    private const string _LOGGING_CLASS = "FormFilmCaptureProgressController";
    private const string _LOGGING_SOURCE = "DPSCaptureProgress";
    protected const int _ORDER_ID_NULL = -1;

    #endregion

    private enum FilmScanProgressState
    {
        ACQUIRING,
        CONVERTINGSC
    }

    protected string _queueToWorker;
    protected string _queueFromWorker;
    protected CoWorkerQueueHelper _queueHelper;
    private LabMgrClient _labManager;
    protected int _currentOrderId = _ORDER_ID_NULL;

    #region Constructors

    public FormFilmCaptureProgressController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
    {
        _logger = new LoggingHelper("DPS900FilmCapture");
        _queueHelper = new CoWorkerQueueHelper(this)
        {
            Log = _logger
        };
        _queueHelper.ConnectToWorkerQueues();
    }

    #endregion

    #region Properties

    #endregion

    #region Events

    public event CaptureCompleteDelegate OnCaptureComplete;

    #endregion

    #region Public Method

    public void DoBegin(string devicename)
    {
        try
        {
            StateOrderID(out _currentOrderId);

            _capturedevice = DeviceManager.Instance.GetDevice(devicename) as IFileCaptureDevice;
            _capturedevice.CheckForSourcesEvent += CheckForImagesEvent;
            _capturedevice.CheckForSources();
        }
        catch (Exception ex)
        {
            _logger.LogErr("FormFilmCaptureProgressController . DoBegin --> Could not start capture on device '" + devicename + "': " + ex);
            DoEnd(true);
        }
    }

    public void DoBegin(string devicename, int orderid)
    {
        try
        {
            _currentOrderId = orderid;
            _capturedevice = DeviceManager.Instance.GetDevice(devicename) as IFileCaptureDevice;
            _capturedevice.CheckForSourcesEvent += CheckForImagesEvent;
            _capturedevice.CheckForSources();
        }
        catch (Exception ex)
        {
            _logger.LogErr("FormFilmCaptureProgressController . DoBegin --> Could not start capture on device '" + devicename + "' for order " + orderid + ": " + ex);
            DoEnd(true);
        }
    }

    public virtual void DoCancel()
    {
        if (_capturedevice is IDirectoryCleanableCaptureDevice directoryCleanableCapture)
        {
            directoryCleanableCapture.CleanUpDirectory();
        }

        OnCaptureComplete?.Invoke();


        if (_currentOrderId != _ORDER_ID_NULL)
        {
            _queueHelper.CancelOrderOnFlow(_currentOrderId);
        }

        // Cleanup the order and the cart
        var tempData = State["bOrderSavedData"] as Hashtable;
        tempData.Remove("boOrder_" + _currentOrderId);
        tempData.Remove("boCart_" + _currentOrderId);

        // Cleanup some state objects
        CleanupStateObjects(_currentOrderId);
    }

    public virtual void DoEnd(bool bFailure) { }

    #endregion

    #region CheckForImages Event Handler

    /// <summary>
    ///     Handle the event where our capture device, in this case FilmCapture, checks for sources
    ///     to see if we have any new images that have been captured so that we can handoff to
    ///     the shopping cart and display them on the review screen.
    /// </summary>
    private void CheckForImagesEvent(object sender, EventArgs args)
    {
        if (args is not CheckForSourcesEventArgs checkForSourceEventArgs)
        {
            return;
        }

        if (checkForSourceEventArgs._checkForSourcesEventType != CheckForSourcesEventArgs.CheckForSourcesEventType.Completed)
        {
            return;
        }

        _capturedevice.CheckForSourcesEvent -= CheckForImagesEvent;
        try
        {
            // Get images stored in the native device
            int numberOfSources = _capturedevice.NumberOfSources;
            int numberOfStrips = 1;
            var sources = new ImageSource[numberOfSources];
            // let's build a new array of the images in the order we want them...
            // which we will get by looping once and gathering the FrameNumberOrderers
            // then be looping again and setting up our new array in the right order
            for (int i = 0; i < numberOfSources; i++)
            {
                sources[i] = _capturedevice.GetSource(i) as ImageSource;

                // strip off orginalname path and remove ext numbers
                string fileName = GetFileNameFromFullPath(sources[i].OriginalFileName);
                // also cover file names like this - 2_1.JPG
                int separatorIndex = fileName.IndexOf("_");
                string sequenceNumber = fileName;
                try
                {
                    if (separatorIndex > 0)
                    {
                        sequenceNumber = fileName.Substring(separatorIndex + 1);
                    }
                }
                catch { }

                sources[i].SetAttribute("sequencenumber", sequenceNumber);
                if (numberOfStrips < StripNumber(fileName))
                {
                    numberOfStrips = StripNumber(fileName);
                }
            }

            var frameNumOrderers = new FrameNumberOrderer[numberOfStrips];
            for (int i = 0; i < numberOfStrips; i++)
            {
                frameNumOrderers[i] = new FrameNumberOrderer();
            }

            for (int i = 0; i < numberOfSources; i++)
            {
                string fileName = GetFileNameFromFullPath(sources[i].OriginalFileName);
                frameNumOrderers[StripNumber(fileName) - 1].AddFrameNumber(FrameNumber(fileName));
            }

            var sortedSources = new ImageSource[numberOfSources];
            int sortedSourceCounter = 0;
            for (int i = 0; i < numberOfStrips; i++)
            {
                string[] frameNumbers = frameNumOrderers[i].SortedFrameNumbers;
                for (int j = 0; j < frameNumbers.Length; j++)
                {
                    for (int k = 0; k < numberOfSources; k++)
                    {
                        string fileName = GetFileNameFromFullPath(sources[k].OriginalFileName);
                        if (i + 1 != StripNumber(fileName) || frameNumbers[j] != FrameNumber(fileName))
                        {
                            continue;
                        }

                        sortedSources[sortedSourceCounter] = sources[k];
                        sortedSourceCounter++;
                        break;
                    }
                }
            }

            CreateConvertCart(sortedSources);
        }
        catch (Exception ex)
        {
            _logger.LogErr("Caught an exception sorting images for capture: " + ex);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///     Create a cart to convert our storage device into an order
    /// </summary>
    protected virtual void CreateConvertCart(ImageSource[] sources)
    {
        var tempData = State["bOrderSavedData"] as Hashtable;
        object tempobj = tempData["boOrder_" + _currentOrderId];
        var cart = tempData["boCart_" + _currentOrderId] as IShoppingCart;

        var helper = new ShoppingCartHelper(State);
        helper.AddImageSources(sources);
        helper.FillCartWithProducts(ref cart);

        // Get the promised time.
        if (SetupPCMHelper.EnablePromisedTime)
        {
            GetPromisedTime(cart);
        }

        var convert = cart as IConvertToOrder;
        convert.OnConvertToOrderEvent += cartConversion_OnConvertToOrderEvent;
        convert.ConvertToOrder(tempobj as IBusinessObj);
    }

    protected void cartConversion_OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
    {
        ConvertToOrderEventArgs.ConvertToOrderEventType eventType = args.EventType;
        string orderId = args.OrderID.ToString();
        int errorCode = args.ErrorCode;
        string totalProdsToAdd = args.TotalProductsToAdd.ToString();
        string prodsToAdd = args.ProductsAdded.ToString();
        string errCode = errorCode.ToString();
        string eLog = eventType.ToString();

        switch (eventType)
        {
            case ConvertToOrderEventArgs.ConvertToOrderEventType.Begin:
            {
                break;
            }

            default:
            {
                if (5 == errorCode)
                {
                    for (int i = 0; i < Convert.ToInt32(totalProdsToAdd); i++)
                    {
                        var product = ((ShoppingCart)sender)[i];
                        if (((IConvertProduct)product).LastConversionError is not (ConversionErrorType.AllFine or ConversionErrorType.NoError))
                        {
                            _logger.LogWarn("FormCaptureProgressController . cartConversion_OnConvertToOrderEvent --> " +
                                            "Error converting a product. Possible reasons for this error (there may be others): image file missing." +
                                            $"\norderId: {orderId}" +
                                            $"\neventType: {eLog}" +
                                            $"\nerrorCode: {errCode}" +
                                            $"\nProduct error detail: {((IConvertProduct)product).LastConversionError}");
                        }
                    }
                }
                else
                {
                    _logger.LogDebug("FormCaptureProgressController . cartConversion_OnConvertToOrderEvent --> " +
                                     "Conversion event recieved." +
                                     $"\norderId: {orderId}" +
                                     $"\neventType: {eLog}" +
                                     $"\nerrorCode: {errCode}" +
                                     $"\nprodsAdded: {prodsToAdd}" +
                                     $"\ntotalProds: {totalProdsToAdd}");
                }

                break;
            }

            case ConvertToOrderEventArgs.ConvertToOrderEventType.Completed:
            {
                ((IConvertToOrder)sender).OnConvertToOrderEvent -= cartConversion_OnConvertToOrderEvent;

                _logger.LogInfo("Order " + orderId + " completed capture.");
                // Handle post capture/order stuff

                try
                {
                    if (State.Contains("bOrderSavedData"))
                    {
                        var bOrders = State["bOrderSavedData"] as Hashtable;
                        if (bOrders.Contains("boOrder_" + _currentOrderId))
                        {
                            bOrders.Remove("boOrder_" + _currentOrderId);
                        }

                        if (bOrders.Contains("boCart_" + _currentOrderId))
                        {
                            bOrders.Remove("boCart_" + _currentOrderId);
                        }
                    }

                    CleanupStateObjects(_currentOrderId);

                    if (_capturedevice is IDirectoryCleanableCaptureDevice directoryCleanableCapture)
                    {
                        directoryCleanableCapture.CleanUpDirectory();
                        _logger.LogInfo("Order " + orderId + " directory cleanup complete.");
                    }

                    if (OnCaptureComplete != null)
                    {
                        OnCaptureComplete.Invoke(); // notify the Nav layer, letting it advance our ui
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormFilmCaptureProgressController . cartConversion_OnConvertToOrderEvent --> " +
                                   "Caught an exception cleaning up after conversion completed for order " + orderId +
                                   ".\nMessage: " + ex.Message);
                }

                _queueHelper.SendMessageToWorker(Convert.ToInt32(orderId), RPMonitorWorker.CoWorkerMessage.MediaInserted);
                break;
            }
        }
    }

    /// <summary>
    ///     Retrieves the last BO passed into state and cast if to an Order BO
    /// </summary>
    /// <param name="stateName"></param>
    /// <param name="obj"></param>
    protected bool GetObjectFromState(string stateName, out object obj)
    {
        bool found = false;

        obj = null;
        if (State.Contains(stateName))
        {
            obj = State[stateName];
            if (obj != null)
            {
                found = true;
            }
        }

        return found;
    }

    /// <summary>
    ///     Retrieves the OrderId from the BO
    /// </summary>
    protected bool StateOrderID(out int orderId)
    {
        orderId = _ORDER_ID_NULL;

        bool success = GetObjectFromState("objBoOrder", out object o);
        if (!success)
        {
            _logger.LogErr("FormFilmCaptureProgressController . StateOrderID --> " +
                           "Invalid BO in state.");
        }
        else
        {
            orderId = (int)(o as IBusinessObj).Id;
        }

        return success;
    }

    private string GetFileNameFromFullPath(string fullpath)
    {
        int loc = fullpath.LastIndexOf("\\");
        string filename = fullpath.Remove(0, loc + 1); // remove the path from string
        int loc2 = filename.LastIndexOf(".");
        string filename2 = filename.Remove(loc2, filename.Length - loc2); // remove the ext from the string
        return filename2;
    }

    private int StripNumber(string filename)
    {
        int loc = filename.IndexOf("_");
        int returnVal = 1;
        if (loc != -1)
        {
            string strip = filename.Substring(0, loc); // strip the _##_### from the string
            if (int.Parse(strip) > returnVal)
            {
                returnVal = int.Parse(strip);
            }
        }

        return returnVal;
    }

    private string FrameNumber(string filename)
    {
        int loc = filename.IndexOf("_");
        string returnVal = filename;

        if (loc != -1)
        {
            returnVal = filename.Substring(loc + 1, filename.Length - loc - 1);
        }

        return returnVal;
    }

    /// <summary>
    ///     Gets a promised time from the Lab Manager and adds it to the cart.
    /// </summary>
    /// <param name="cart"></param>
    /// <returns></returns>
    private bool GetPromisedTime(IShoppingCart cart)
    {
        // Bring UP the Lab Manager Communication Component.  This should be enabled
        // via a config.exe setting.  If we cannot, its kind of a show-stopper.
        // Otherwise, get a pickup time and save it in the shopping cart.
        try
        {
            if (_labManager == null)
            {
                _labManager = new LabMgrClient();
                if (!_labManager.Init())
                {
                    _logger.LogErr("Couldn't initialize the Lab Manager Client.");
                    _labManager = null;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", ex.ToString());
            _labManager = null;
        }

        try
        {
            if (_labManager == null)
            {
                return false;
            }

            string orderCode = null;

            // Build and Fill the primary order Business Object with Prioritylevel (HARDCODED, THIS IS UGLY, but necessary for the time being.)
            IBOFactory boFactory = new BOFactory();
            var orderBo = (IRow)boFactory.GetBO("Order", _currentOrderId, true);
            if (orderBo == null)
            {
                _logger.LogErr("Couldn't get the order business object for order with ID = {0}.", _currentOrderId);
                return false;
            }

            int prioritylevel = (int)orderBo["prioritylevel"];

            // Get the Pickup Time from the Lab Manager
            PickupTimeData[] pickupData = null; // not really needed for dps domain
            LABMANAGERSERVICELib.RpLmResult result = _labManager.OrderRequestWithCart(_currentOrderId, cart, ref orderCode, ref prioritylevel, ref pickupData);
            if (result != LABMANAGERSERVICELib.RpLmResult.Success)
            {
                _logger.LogErr("Lab Manager failed to calculate a pickup time for order with id = {0}. result = {1}",
                               _currentOrderId,
                               result.ToString());
                return false;
            }

            // save to dps order
            orderBo["ordernumber"] = orderCode;
            ((IBusinessObj)orderBo).Update();

            // and all the kiosk's BO
            cart.SetAttribute("ordernumber", orderCode);

            if (!_labManager.ConfirmOrder(orderCode, LABMANAGERSERVICELib.RpLmSegmentation.Dpsdesktop)) // confirm the order
            {
                _logger.LogErr("Call to ConfirmOrder() on the Lab Manager failed for order with id = {0}.", _currentOrderId);
            }
        }
        catch (Exception ex)
        {
            _logger.LogErr("Exception occurred while getting a pickup time from the Lab Manager for order with ID = {0}. {1}", _currentOrderId, ex.ToString());
            return false;
        }

        return true;
    }

    // Cleanup some state objects that aren't needed anymore
    private void CleanupStateObjects(int orderID)
    {
        try
        {
            // the shopping cart
            string scName = "scOrderEntryShoppingCart_" + orderID;
            if (State.Contains(scName))
            {
                State.Remove(scName);
            }
        }
        catch (Exception e)
        {
            _logger.LogErr("CleanupStateObjects - an exception while cleaning up State objects: " + e);
        }
    }

    public virtual void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
    {
        var msg = (QueueHelperMessage)args._message;
        string msgId = msg._msgId;
        var eventMsg = (EventForCoWorkers)msg._msg;
        RPMonitorWorker.CoWorkerEvent evt = eventMsg.Event;
        int orderId = eventMsg.OrderID;
        _logger.LogDebug("FormFilmCaptureProgressController . NewMessage --> " +
                         $"Message ID: {msgId}.  Order ID: {orderId}.  Event: {evt}.");

        if (orderId != _currentOrderId)
        {
            // In some circumstances, the new message gets here BEFORE the order ID get assigned to this object.
            // This is caused by us getting the order ID (assigned by the constructor of Navigation) after the
            // Navigation constructor has already returned and state messages fired. We connect to the queues
            // before Navigation assigns the order id which makes it possible to get a message before we know
            // our order ID. To avoid that, we wait here. 100 ms later, the navigator should be done with its
            // construction and have assigned the orderId for this object.
            Thread.Sleep(100);
            _logger.LogDebug("FormFilmCaptureProgressController . NewMessage --> " +
                             $"Unknown order ID.\nCurrent Order ID: {_currentOrderId}\nMessage Order ID: {orderId}\nEvent: {evt}");
        }
        else
        {
            _queueHelper.RemoveMessage(msgId); // just remove the message

            switch (evt)
            {
                case RPMonitorWorker.CoWorkerEvent.UserCancelOrder:
                {
                    DoCancel();
                    break;
                }
                default:
                {
                    _logger.LogDebug("FormFilmCaptureProgressController . NewMessage --> " + $"This event ({evt}) will be ignored.");
                    break;
                }
            } // switch
        }
    }

    #endregion
}
