/*
 * Turns order-cancelling and order-completed events from the flow controller into text or email
 * messages to the customer. Start builds the single instance, subscribes two handlers to the
 * controller's events and starts a background worker thread. The handlers only put the event type
 * and order id on a shared FlowNotificationQueue. The worker waits on that queue, drains it, loads
 * each order and its customer, and picks text or email from the customer's notification field.
 * Message text comes from config, localized text or a built-in default, and cancelled orders are
 * remembered so that their later completion sends no success message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using BO = Velneto.RetailPlatform.BusinessObjects;
using CyteRa;

namespace Velneto.RetailPlatform.MessageServices
{
    /// <summary>
    /// Receives flow notification events,and queues them up to be processed by its own thread.
    /// </summary>
    public class OrderMessageSender
    {
        #region constants
        const string SETTINGS_KEY = @"MessageServices";
        /// <summary>
        /// Config section for app-wide message settings: whether to include the retailer name, the
        /// custom success and problem texts, and the switches that turn those custom texts on.
        /// </summary>
        const string APP_SETTINGS_KEY = @"MessageServices\AppSettings";
        const string APP_INCLUDE_RETAILER_NAME = @"IncludeRetailerNameInUserMsg";
        const string APP_ORDER_SUCCESS_CUSTOM_MSG = @"OrderSuccessCustomMsg";
        const string APP_ORDER_PROBLEM_CUSTOM_MSG = @"OrderProblemCustomMsg";
        const string APP_USE_ORDER_SUCCESS_CUSTOM_MSG = @"UseOrderSuccessCustomMsg";
        const string APP_USE_ORDER_PROBLEM_CUSTOM_MSG = @"UseOrderProblemCustomMsg";
        /// <summary>
        /// Config section for this sender: default language, keys into localized text for the
        /// subject and messages, retailer name and verbose logging.
        /// </summary>
        const string OMS_SETTINGS_KEY = @"MessageServices\OrderMessageSender";
        const string OMS_DEFAULT_LANGUAGE = @"DefaultLanguage";
        const string OMS_ORDER_EMAIL_SUBJECT_KEY = @"OrderEmailSubjectKey";
        const string OMS_ORDER_SUCCESS_MSG_KEY = @"OrderSuccessMsgKey";
        const string OMS_ORDER_PROBLEM_MSG_KEY = @"OrderProblemMsgKey";
        const string OMS_RETAILER_NAME = @"RetailerName";
        const string OMS_VERBOSE_LOGGING = @"VerboseLogging";
        #endregion //constants

        #region fields
        /// <summary>
        /// Created on first use by the BOFactory property, which is only read on the worker thread.
        /// </summary>
        private BO.IBOFactory mBOFactory = null;
        /// <summary>
        /// Shared by all code in the class and created on first use by the Log property.
        /// </summary>
        private static LoggingHelper mLog = null;
        /// <summary>
        /// The one instance, set only by Start; Instance returns null until Start has run.
        /// </summary>
        private static OrderMessageSender mFulfillmentTracker = null;

        //These variables are used to control the thread that is processing notifications and even the flow notifications.
        private Thread mFulfillmentTrackingThread;
        /// <summary>
        /// Shared between the event handlers, which add to it, and the worker thread, which waits
        /// on it and takes entries out.
        /// </summary>
        private FlowNotificationQueue mFlowNotifications;
        /// <summary>
        /// Keeps a reference to the flow controller, through its event interface, for as long as
        /// this instance lives.
        /// </summary>
        private CyteRa._ICalbelorFlowControllerEvents_Event mFlowEvents;

        //Store the orders that have been cancelled.
        private OrderIdCollection mOrdersCanceled;
        /// <summary>
        /// Null means the setting has not been read yet; VerboseLogging fills it once and then
        /// keeps returning the cached value.
        /// </summary>
        private bool? mVerboseLogging = null;
        #endregion

        #region constructors
        /// <summary>
        /// Private so the only way to get an instance is Start followed by Instance.
        /// </summary>
        private OrderMessageSender()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Get a static instance of the OrderMessageSender class.
        /// </summary>
        static public OrderMessageSender Instance
        {
            // Null before Start is called.
            get { return mFulfillmentTracker; }
        }
        #endregion

        #region private methods
           /// <summary>
        /// Retrieves the LoggingHelper instance to be used for the lifetime of the application.
        /// </summary>
        static private LoggingHelper Log
        {
            get 
            {
                if (mLog == null)
                {
                    // Writes to its own log named "OrderMessageSender", separate from other
                    // components.
                    mLog = new LoggingHelper("OrderMessageSender");       // log to separate log file
                }
                return mLog;
            }

        }

        /// <summary>
        /// Creates the instance and begins tracking only on the first call, when
        /// mFulfillmentTracker is still null; later calls do nothing.
        /// </summary>
        public static void Start()
        {
            if (mFulfillmentTracker == null)
            {
                Log.LogInfo("Creating the OrderMessageSender.");
                mFulfillmentTracker = new OrderMessageSender();
                mFulfillmentTracker.TrackFulfillment();
            }
        }


        /// <summary>
        /// Register for flow events and start a thread that will process these events.
        /// </summary>
        private void TrackFulfillment()
        {
            // Cancelled-order ids are held here between the cancelling event and the completed
            // event for the same order.
            mOrdersCanceled = new OrderIdCollection("OrdersCanceled", Log);
            CalbelorFlowControllerClass mFlow = new CalbelorFlowControllerClass();
            mFlowEvents = mFlow;
            // From here on the controller can call the two handlers, which only enqueue; all
            // database and messaging work is done later on the worker thread.
            mFlowEvents.OrderCancelling += new CyteRa._ICalbelorFlowControllerEvents_OrderCancellingEventHandler(FlowEvents_OrderCancelling) ;
            mFlowEvents.OrderCompleted += new CyteRa._ICalbelorFlowControllerEvents_OrderCompletedEventHandler(FlowEvents_OrderCompleted);
            mFlowNotifications = new FlowNotificationQueue();
            // Marked as a background thread because its loop never ends; it stops when the process
            // exits instead of keeping the process alive.
            mFulfillmentTrackingThread = new Thread(FulfillmentTrackingThread);
            mFulfillmentTrackingThread.IsBackground = true;
            mFulfillmentTrackingThread.Start();
        }

        private void FlowEvents_OrderCancelling(int nOrderId)
        {
            QueueFlowNotification(FlowNotification.Event.ORDER_CANCELLING, nOrderId);
        }

        private void FlowEvents_OrderCompleted(int nOrderId)
        {
            QueueFlowNotification(FlowNotification.Event.ORDER_COMPLETE, nOrderId);
        }

        /// <summary>
        /// Handles extracting flow notifications from the queue and processing
        /// each one. Will exit when the main application thread exits.
        /// </summary>
        private void FulfillmentTrackingThread()
        {
            Log.LogInfo("Tracking fulfillment.");

            while (true)
            {
                // wait until we're woken up
                mFlowNotifications.Wait();

                //Loop through and process all the flow notifiations
                ProcessFlowNotifications();
            }
        }

        /// <summary>
        /// Takes notifications until Next returns null. For each one it loads the Order, then its
        /// Customer child. The customer's "notificationFieldName" holds the name of another
        /// customer field that contains the address. Language falls back to DefaultLanguage and a
        /// missing order number becomes an empty string.
        /// </summary>
        private void ProcessFlowNotifications()
        {

            //while there are flownotifications, get orders and send messages
            FlowNotification notification = mFlowNotifications.Next();
            while (notification != null)
            {
                // Each notification has its own try, so an exception is logged and the loop still
                // goes on to the next notification.
                try
                {
                    if (VerboseLogging)
                    {
                        Log.LogInfo("Processing flow notification event for OrderId = {0}", notification.OrderId);
                    }

                    //Retrieve order from the database.
                    BO.IRow order = (BO.IRow)BOFactory.GetBO("Order", notification.OrderId);
                    if (order == null)
                    {
                        Log.LogErr("Could not find Order object with event OrderId = {0}", notification.OrderId);
                    }
                    else
                    {
                        BO.IRow customer = (BO.IRow)order.GetChild("Customer");
                        if (customer == null)
                        {
                            Log.LogErr("Could not find the Customer object for order.Id = {0}", order.Id);
                        }
                        else
                        {
                            // Names the field to read, not the address itself; an empty name means
                            // the customer gets no messages, and that is logged only when verbose
                            // logging is on.
                            string notificationFieldName = customer["notificationFieldName"] as string;
                            if (string.IsNullOrEmpty(notificationFieldName))
                            {
                                if (VerboseLogging)
                                {
                                    Log.LogInfo("Customer \"notificationFieldName\" is null or empty for order.Id = {0}", order.Id);
                                }
                            }
                            else
                            {
                                // Case-insensitive match: a field name such as "MobilePhone" gives
                                // sendText = true and the address is read from
                                // customer["MobilePhone"]; a name such as "EmailAddress" gives
                                // false and an email is sent.
                                bool sendText = notificationFieldName.ToLower().Contains("phone");   // if the notification field is phone number, then send text msg. If not, then send email.
                                string clientAddress = customer[notificationFieldName] as string;   // get email address or phone number where to send notification msgs.
                                if (string.IsNullOrEmpty(clientAddress))
                                {
                                    Log.LogErr("Customer notification address field = \"{0}\" is null or empty for order.Id = {1}", notificationFieldName, order.Id);
                                }
                                else
                                {
                                    string language = customer["languageName"] as string;
                                    if (string.IsNullOrEmpty(language))
                                    {
                                        // Used when the customer has no language set; the value is
                                        // read again from config for each notification.
                                        language = DefaultLanguage;
                                    }

                                    string orderNumber = order["ordernumber"] as string;
                                    if (orderNumber == null)
                                    {
                                        orderNumber = string.Empty;
                                    }

                                    //Call the message sender
                                    switch (notification.EventType)
                                    {
                                        // Sends the problem message, then records the order as
                                        // cancelled. Add runs only after the send call returns, so
                                        // if sending throws, the order is not recorded and a later
                                        // completed event for it would send a success message.
                                        case FlowNotification.Event.ORDER_CANCELLING:
                                            if (sendText)
                                            {
                                                MessageSender.Instance.SendTextMsg(clientAddress, OrderProblemMsg(language, orderNumber, RetailerName));
                                            }
                                            else
                                            {
                                                MessageSender.Instance.SendEmailMsg(clientAddress, OrderEmailSubject(language), OrderProblemMsg(language, orderNumber, RetailerName));
                                            }
                                            //Store the fact that the job was cancelled. Do not order success message to be sent.
                                            mOrdersCanceled.Add(order);
                                            break;
                                        case FlowNotification.Event.ORDER_COMPLETE:
                                            // A completed event for an order recorded as cancelled
                                            // sends nothing and removes the record, so the
                                            // customer only gets the problem message and the
                                            // collection does not keep the order.
                                            if (mOrdersCanceled.Contains(order))
                                            {
                                                mOrdersCanceled.Remove(order);
                                            }
                                            else
                                            {
                                                if (sendText)
                                                {
                                                    MessageSender.Instance.SendTextMsg(clientAddress, OrderSuccessMsg(language, orderNumber, RetailerName));
                                                }
                                                else
                                                {
                                                    MessageSender.Instance.SendEmailMsg(clientAddress, OrderEmailSubject(language), OrderSuccessMsg(language, orderNumber, RetailerName));
                                                }
                                            }
                                            break;
                                        default:
                                            Log.LogWarn("Unrecognized FlowNotification.Event {0} in ProcessFlowNotifications (OrderId = {1})", notification.EventType, notification.OrderId);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only ex.Message is logged here, not the stack trace.
                    Log.LogErr("Exception processing flow event: {0} (OrderId = {1}), msg = {2}", notification.EventType, notification.OrderId, ex.Message);
                }

                // fetch next notification
                notification = mFlowNotifications.Next();
            }	
        }

        /// <summary>
        /// Config gives a text key, which MediaSupport resolves for the language. The default
        /// "Order Status" is used when the key is not configured, when the lookup is empty, or when
        /// the lookup returns the key itself, which is taken to mean no text was found. Any
        /// exception also gives the default.
        /// </summary>
        private string OrderEmailSubject(string language)
        {
            const string defaultOrderEmailSubject = "Order Status";
            try
            {
                string orderEmailSubject = null;
                string orderEmailSubjectKey = Cfg.GetString(OMS_SETTINGS_KEY, OMS_ORDER_EMAIL_SUBJECT_KEY);
                if (string.IsNullOrEmpty(orderEmailSubjectKey))
                {     // return the default email subject string if the subject key isn't defined.
                    orderEmailSubject = defaultOrderEmailSubject;
                }
                else
                {
                    orderEmailSubject = Media.MediaSupport.Instance.GetTextString(orderEmailSubjectKey, language);
                    if ((string.IsNullOrEmpty(orderEmailSubject)) || (string.Equals(orderEmailSubject, orderEmailSubjectKey)))
                    {     // return the default email subject string if the subject key isn't defined.
                        orderEmailSubject = defaultOrderEmailSubject;
                    }
                }
                return orderEmailSubject;
            }
            catch(Exception ex)
            {
                Log.LogErr("Exception in OrderEmailSubject: {0}", ex.ToString());
            }
            return defaultOrderEmailSubject;
        }

        /// <summary>
        /// Shares its fallback order with OrderSuccessMsg. First comes the custom text from app
        /// settings, if UseCustomProblemMsg is true and the text is non-empty; it is used as is,
        /// with no order id. Next comes the localized text from the configured key, formatted with
        /// the order id. Last comes the built-in English default.
        /// </summary>
        private string OrderProblemMsg(string language, string orderNumber, string retailerName)
        {
            // With order number "1234" and retailer "Shop", orderID is "1234@Shop"; with a null or
            // empty retailer name it is just "1234".
            string orderID = string.IsNullOrEmpty(retailerName) ? orderNumber : orderNumber + "@" + retailerName;
            string defaultOrderProblemMsg = string.Format("There was a problem with your photo order {0}.", orderID); 
            try
            {
                string orderProblemMsg = null;
                if (UseCustomProblemMsg)
                {
                    orderProblemMsg = Cfg.GetString(APP_SETTINGS_KEY, APP_ORDER_PROBLEM_CUSTOM_MSG);
                }

                if (string.IsNullOrEmpty(orderProblemMsg))      // if custom msg not defined, check for localizable msg
                {
                    string orderProblemMsgKey = Cfg.GetString(OMS_SETTINGS_KEY, OMS_ORDER_PROBLEM_MSG_KEY);
                    if (string.IsNullOrEmpty(orderProblemMsgKey))
                    {     // return the default order problem msg if the problem msg key isn't defined.
                        orderProblemMsg = defaultOrderProblemMsg;
                    }
                    else
                    {
                        orderProblemMsg = Media.MediaSupport.Instance.GetTextString(orderProblemMsgKey, language);
                        if ((string.IsNullOrEmpty(orderProblemMsg)) || (string.Equals(orderProblemMsg, orderProblemMsgKey)))
                        {     // return the default order problem msg if the problem msg key isn't defined.
                            orderProblemMsg = defaultOrderProblemMsg;
                        }
                        else    // order problem msg is a localized string with an order number as a param
                        {
                            // The localized text is expected to hold {0} for the order id; text
                            // with a placeholder such as {1} or unmatched braces makes Format
                            // throw, and the catch returns the default message.
                            orderProblemMsg = string.Format(orderProblemMsg, orderID);
                        }
                    }
                }
                return orderProblemMsg;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in OrderProblemMsg: {0} (orderNumber = {1}, retailerName = {2})", ex.ToString(), orderNumber, retailerName == null ? "null" : retailerName);
            }
            return defaultOrderProblemMsg;
        }

        /// <summary>
        /// Same precedence as OrderProblemMsg: custom success text, then localized text from the
        /// configured key with {0} replaced by the order id, then the built-in default. Any
        /// exception, including a Format failure, returns the default.
        /// </summary>
        private string OrderSuccessMsg(string language, string orderNumber, string retailerName)
        {
            string orderID = string.IsNullOrEmpty(retailerName) ? orderNumber : orderNumber + "@" + retailerName;
            string defaultOrderSuccessMsg = string.Format("Your photo order {0} has been printed. Additional packaging time may be required.", orderID);
            try
            {
                string orderSuccessMsg = null;
                if (UseCustomSuccessMsg)
                {
                    orderSuccessMsg = Cfg.GetString(APP_SETTINGS_KEY, APP_ORDER_SUCCESS_CUSTOM_MSG);
                }

                if (string.IsNullOrEmpty(orderSuccessMsg))      // if custom msg not defined then check msg key for localized
                {
                    string orderSuccessMsgKey = Cfg.GetString(OMS_SETTINGS_KEY, OMS_ORDER_SUCCESS_MSG_KEY);
                    if (string.IsNullOrEmpty(orderSuccessMsgKey))
                    {     // return the default order success msg if the success msg key isn't defined.
                        orderSuccessMsg = defaultOrderSuccessMsg;
                    }
                    else
                    {
                        orderSuccessMsg = Media.MediaSupport.Instance.GetTextString(orderSuccessMsgKey, language);
                        if ((string.IsNullOrEmpty(orderSuccessMsg)) || (string.Equals(orderSuccessMsg, orderSuccessMsgKey)))
                        {     // return the default order success msg if the success msg key isn't defined.
                            orderSuccessMsg = defaultOrderSuccessMsg;
                        }
                        else    // order success msg is a localized string with an order number as a param
                        {
                            // Replaces {0} with orderID, for example "1234@Shop"; bad placeholders
                            // throw and fall through to the default.
                            orderSuccessMsg = string.Format(orderSuccessMsg, orderID);
                        }
                    }
                }
                return orderSuccessMsg;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in OrderSuccessMsg: {0} (orderNumber = {1}, retailerName = {2})", ex.ToString(), orderNumber, retailerName == null ? "null" : retailerName);
            }
            return defaultOrderSuccessMsg;
        }

        /// <summary>
        /// Created once and reused for every order lookup on the worker thread.
        /// </summary>
        private BO.IBOFactory BOFactory
        {
            get
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BO.BOFactory();
                }
                return mBOFactory;
            }
        }
        /// <summary>
        /// Reads config on each call; an empty value or an exception gives "English - US".
        /// </summary>
        private string DefaultLanguage
        {
            get
            {
                const string defaultLanguage = @"English - US";
                try
                {
                    string defaultLanguageCfg = Cfg.GetString(OMS_SETTINGS_KEY, OMS_DEFAULT_LANGUAGE);
                    if (!string.IsNullOrEmpty(defaultLanguageCfg))
                        return defaultLanguageCfg;
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception in DefaultLangauge.get: {0}", ex.ToString());
                }
                return defaultLanguage;
            }
        }

        /// <summary>
        /// Supports two config forms. If cfgPath\cfgValue exists as a key with a "key" value, that
        /// key names another config path and the key's "value" names the value to read there. For
        /// example, RetailerName with key "X" and value "Name" reads X\Name. If the subkey exists
        /// without "key", the result is null, even when a plain value exists. Otherwise the plain
        /// value cfgPath/cfgValue is returned when present, else null.
        /// </summary>
        private string GetConfigValue(string cfgPath, string cfgValue)
        {
            string value = null;

            string pathValue = cfgPath + "\\" + cfgValue;

            if (Cfg.KeyExists(pathValue))
            {
                if (Cfg.ValueExists(pathValue, "key"))
                {
                    string key = Cfg.GetString(pathValue, "key");
                    value = Cfg.GetString(key, Cfg.GetString(pathValue, "value"));
                }
                else
                {
                    value = null;
                }
            }
            else
            {
                if (Cfg.ValueExists(cfgPath, cfgValue))
                {
                    value = Cfg.GetString(cfgPath, cfgValue);
                }
            }

            return value;
        }

        /// <summary>
        /// True only when the setting equals "true" ignoring case; empty, any other text or an
        /// exception gives false. It is read again on every call, so a config change takes effect
        /// on the next message.
        /// </summary>
        private bool IncludeRetailerName
        {
            get
            {
                bool includeRetailerName = false;
                try
                {
                    string includeRetailerNameCfg = Cfg.GetString(APP_SETTINGS_KEY, APP_INCLUDE_RETAILER_NAME);
                    if (string.IsNullOrEmpty(includeRetailerNameCfg))
                    {
                        includeRetailerName = false;
                    }
                    else
                    {
                        includeRetailerName = (string.Compare(includeRetailerNameCfg, "true", true) == 0);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception in IncludeRetailerName.get: {0}", ex.ToString());
                    includeRetailerName = false;
                }
                return includeRetailerName;
            }
        }

        /// <summary>
        /// Returns null unless IncludeRetailerName is on. An empty configured name is thrown into
        /// the local catch, logged, and null is returned, so messages then show only the order
        /// number.
        /// </summary>
        private string RetailerName
        {
            get
            {
                string retailerName = null;
                if(IncludeRetailerName)
                {
                    try
                    {
                        // Goes through GetConfigValue, so the name can be stored directly or
                        // redirected to another config path.
                        string retailerNameValue = GetConfigValue(OMS_SETTINGS_KEY, OMS_RETAILER_NAME);
                        if (string.IsNullOrEmpty(retailerNameValue))
                        {
                            string exceptionMsg = string.Format("Config value \"{0}\" is null or empty", OMS_SETTINGS_KEY + "\\" + OMS_RETAILER_NAME);
                            throw new Exception(exceptionMsg);
                        }
                        retailerName = retailerNameValue;
                    }
                    catch(Exception ex)
                    {
                        Log.LogErr("Exception in RetailerName.get: {0}", ex.ToString());
                    }
                }
                return retailerName;
            }
        }

        /// <summary>
        /// Runs on whatever thread the flow controller raises its events on; it only logs and hands
        /// the event to the queue that the worker thread drains.
        /// </summary>
        private void QueueFlowNotification(FlowNotification.Event evnt, int nOrderId)
        {
            if (VerboseLogging)
            {
                Log.LogInfo("Received flow event {0} for OrderId = {1}", evnt, nOrderId);
            }
            mFlowNotifications.Add(evnt, nOrderId);
        }

        /// <summary>
        /// Same parsing as IncludeRetailerName: only a case-insensitive "true" enables the custom
        /// problem text, and it is re-read on every message.
        /// </summary>
        private bool UseCustomProblemMsg
        {
            get
            {
                bool useCustomOrderProblemMsg = false;
                try
                {
                    string useCustomOrderProblemMsgCfg = Cfg.GetString(APP_SETTINGS_KEY, APP_USE_ORDER_PROBLEM_CUSTOM_MSG);
                    if (string.IsNullOrEmpty(useCustomOrderProblemMsgCfg))
                    {
                        useCustomOrderProblemMsg = false;
                    }
                    else
                    {
                        useCustomOrderProblemMsg = (string.Compare(useCustomOrderProblemMsgCfg, "true", true) == 0);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception in UseCustomProblemMsg.get: {0}", ex.ToString());
                    useCustomOrderProblemMsg = false;
                }
                return useCustomOrderProblemMsg;
            }
        }
        /// <summary>
        /// Same parsing as UseCustomProblemMsg, for the custom success text.
        /// </summary>
        private bool UseCustomSuccessMsg
        {
            get
            {
                bool useCustomOrderSuccessMsg = false;
                try
                {
                    string useCustomOrderSuccessMsgCfg = Cfg.GetString(APP_SETTINGS_KEY, APP_USE_ORDER_SUCCESS_CUSTOM_MSG);
                    if (string.IsNullOrEmpty(useCustomOrderSuccessMsgCfg))
                    {
                        useCustomOrderSuccessMsg = false;
                    }
                    else
                    {
                        useCustomOrderSuccessMsg = (string.Compare(useCustomOrderSuccessMsgCfg, "true", true) == 0);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception in UseCustomSuccessMsg.get: {0}", ex.ToString());
                    useCustomOrderSuccessMsg = false;
                }
                return useCustomOrderSuccessMsg;
            }
        }
        /// <summary>
        /// Unlike the other settings, this is read from config once and then cached in
        /// mVerboseLogging, so a later config change is not seen until the process restarts. An
        /// exception while reading caches false.
        /// </summary>
        private bool VerboseLogging
        {
            get
            {
                if (mVerboseLogging == null)
                {
                    try
                    {
                        string verboseLoggingCfg = Cfg.GetString(OMS_SETTINGS_KEY, OMS_VERBOSE_LOGGING);
                        if (string.IsNullOrEmpty(verboseLoggingCfg))
                        {
                            mVerboseLogging = false;
                        }
                        else
                        {
                            mVerboseLogging = (string.Compare(verboseLoggingCfg, "true", true) == 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("Exception in VerboseLogging.get: {0}", ex.ToString());
                        mVerboseLogging = false;
                    }
                }
                return mVerboseLogging.Value;
            }
        }
        #endregion
    }
}
