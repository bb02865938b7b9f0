using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using IIprCaptureDevice=Velneto.RetailPlatform.Device.IPR.IIPRCaptureDevice;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Checkout
{
    //#5759 (10.9) this class has significantly changed.  It now supports Extensibility to allow for clients to override the OOB message generated.
    //             this code had to change slightly to ensure that multiple post attempts would not have a detrimental impact on the extensibility
    //             (string).  To start with the Message Creator (and the StatusMessage property) lazy loads the message, so that the FB post attempts
    //             do not impact the generation.  Also, when the user is redirected to this view the StatusMessage is not requested and set to an
    //             empty string until such point in time that the controller has the FB capability (device instace) to post the message.  This does
    //             F*&% up the control a bit, but it retains the control that the view owns for setting things right.
    
    /// <summary>
    /// Controller for the form for prompting the user to allow IPR to
    /// update the status at the IPR site.
    /// 
    /// This class is related to media details in the database:
    /// (select * from MEDIA_ELEMENT M, MEDIA_CATALOG_ELEMENT MC, MEDIA_SERVICE_DETAIL MD, 
    /// MEDIA_ELEMENT_LOCALE ML
    /// WHERE M.[MEDIA_ELEMENT_ID] = MC.[MEDIA_ELEMENT_ID]
    /// AND M.MEDIA_ELEMENT_ID = MD.MEDIA_ELEMENT_ID
    /// and mc.MEDIA_CATALOG_ELEMENT_ID = ML.MEDIA_CATALOG_ELEMENT_ID
    /// AND mc.TAG_NAME LIKE '%UpdateOnlineStatus%')
    /// </summary>
    public class UpdateOnlineStatusController : KioskFormController, UpdateOnlineStatusForm.IUpdateOnlineStatusController
    {
        #region Constants
        
        //<mediaservicedetail-text>
        private const string _APPLICATION_ID = "KPK";
        private const string _TEXT_DB_KEY_PREFIX = "FormUpdateOnlineStatus";
        //</mediaservicedetail-text>

        #endregion

		#region Members

	    internal const string _CFG_ONLINE_STATUS_SETTINGS = "OnlineStatusSettings";
        internal const string _CFG_ONLINE_STATUS_PRIVATE = "OnlineStatusPrivate";
        private ILoggingHelper _log = null;
        IStatusMessageCreator _messageCreator;
        string _statusMessageText = null;

        #endregion // Members

		public UpdateOnlineStatusController(Navigator navigator) : base(navigator) {}

        #region Properties
        
        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("UpdateOnlineStatusController");
                }
                return _log;
            }
        }

        /// <summary>
        /// Lazy loading wrapper that uses the API to create an instance of the configured message creator
        /// (an IStatusMessageCreator class to be exact).
        /// </summary>
        private IStatusMessageCreator MessageCreator
        {
            get
            {
                if (_messageCreator == null)
                {
                    string msgCreatorType = null;
                    try
                    {
                        msgCreatorType = Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "message_creator_type");
                        Log.LogInfo("get_MessageCreator - configured IStatusMessageCreator implementor is '{0}'.",
                            msgCreatorType == null ? "NULL" : msgCreatorType);

                        _messageCreator = (IStatusMessageCreator)Activator.CreateInstance(Type.GetType(msgCreatorType));
                    }
                    catch (Exception e)
                    {
                        _messageCreator = null;
                        Log.LogErr("get_MessageCreator - exception trying to create an instance of type '{0}'.{1}{2}", 
                            msgCreatorType == null ? "NULL" : msgCreatorType, Environment.NewLine, e);                    
                    }

                    if (_messageCreator != null)
                    {
                        _messageCreator.TextDBKeyPrefix = MessageCreatorTextDBKeyPrefix;
                    }
                }
                return _messageCreator;
            }
        }

        /// <summary>
        /// Gets the configured Media element database key, used to look up the media element
        /// for the uemssage from Media Transfer tool.
        /// </summary>
        private string MessageCreatorTextDBKeyPrefix
        {
            get
            { 
                return Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "message_creator_text_db_key_prefix"); 
            }
        }

        /// <summary>
        /// Helper to return an IPR device capture/social network device based on a given device id.
        /// </summary>
        /// <param name="deviceId">Device ID for the supported capture device</param>
        /// <returns>IIPRCaptureDevice device</returns>
        private IIPRCaptureDevice GetIprDevice(String deviceId)
        {
            var iprCaptureDevice = null as IIPRCaptureDevice;
            var retDevice = DeviceManager.Instance.GetDevice(deviceId);

            if ((retDevice != null) && (retDevice is IIPRCaptureDevice))
            {
                iprCaptureDevice = retDevice as IIPRCaptureDevice;
            }

            return iprCaptureDevice;
        }

        /// <summary>
        /// Helper to return an IPR device capture/social network device based on a given device id.
        /// </summary>
        /// <param name="deviceId">Device ID for the supported social network device</param>
        /// <returns>IIprSocialNetwork device</returns>
        private IIprSocialNetwork GetSocialDevice(String deviceId)
        {
            var socialDevice = null as IIprSocialNetwork;

            var iprCaptureDevice = GetIprDevice(deviceId);

            if (iprCaptureDevice != null)
            {
                socialDevice = iprCaptureDevice as IIprSocialNetwork;
            }

            return socialDevice;
        }
        
        #endregion // Properties

		#region IUpdateOnlineStatusController members

        public bool IsUpdateStatusEnabled
        {
            get { return Cfg.GetBool(_CFG_ONLINE_STATUS_SETTINGS, "enabled"); }
        }

        public bool IsShowRetailerInStatusEnabled
        {
            get { return Cfg.GetBool(_CFG_ONLINE_STATUS_SETTINGS, "showRetailer"); }
        }

        public bool IsUseMessageCreatorEnabled
        {
            get { return Cfg.GetBool(_CFG_ONLINE_STATUS_PRIVATE, "use_message_creator"); }
        }

        public bool IsOrderThatAllowsStatusUpdate
        {
            get
            {
                var currentStatusDevice = string.Empty;

                IIPRCaptureDevice iprCaptureDevice = null;

                //finds the first logged in Social Network Device
                foreach (var deviceId in IprStateInformation.IprIdentifiers)
                {
                    currentStatusDevice = deviceId;

                    //BugID 2282: POMM: Cant post an online status from FB
                    if (deviceId.Equals("IPR-FACEBOOK"))
                    {
                        var isStillLoggedIn = false;
                        
                        try
                        {
                            isStillLoggedIn = IprStateInformation.GetIprStateInformation(deviceId).IsLoggedIn;
                        }
                        catch(Exception ex)
                        {
                            this.Log.LogWarn(string.Format("IsOrderThatAllowsStatusUpdate: Unable to determine if still logged into {0}. Assume we are not. Exception: {1}", deviceId, ex));
                        }
                        
                        if (isStillLoggedIn)
                        {
                            iprCaptureDevice = GetIprDevice(deviceId);
                            break;
                        }

                    }
                }

                if (iprCaptureDevice == null)
                {
                    Log.LogDebug("get_IsOrderThatAllowsStatusUpdate - the device is null, no status will be updated.");
                    return false;
                }

                var socialDevice = iprCaptureDevice as IIprSocialNetwork;

                if (socialDevice == null)
                {
                    Log.LogDebug("get_IsOrderThatAllowsStatusUpdate - the device {0} does not implement IIprSocialNetwork, no status will be updated.",
                        currentStatusDevice);

                    return false;
                }

                return socialDevice.IsStatusUpdateAvailable;
            }
        }

        public bool IsUsersPermissionNeeded
        {
            get { return false; }
        }

        public string StatusUpdateProviderID
        {
            get
            {
                // Facebook Media Detail Record 
                return MediaSupport.Instance.GetTextString("IPR-FACEBOOK");
            }
            set { }
        }
        
        public string TextDbKeyPrefix
        {
            get { return _TEXT_DB_KEY_PREFIX; }
        }

        /// <summary>
        /// Get the status message from media tool, if enabled (currently by the MessageCreator),
        /// otherwise just returns a formatted OOB message.
        /// </summary>
        public string StatusMessage
        {
            get
            {
                // Return the lazy-loaded member variable, this is so we don't call the extensibility method many times
                // (currently the methods that call this include both the view start up and post status updates).
                if (string.IsNullOrEmpty(_statusMessageText))
                {
                    // No message when status updates are disabled and no logged-in device allows an update.
                    if (!IsUpdateStatusEnabled && !IsOrderThatAllowsStatusUpdate)
                    {
                        return null;
                    }

                    try
                    {
						_statusMessageText = "";
                        string storeName = "";
                        string storeCity = "";
                        string productMessage = "";

                        if (IsUseMessageCreatorEnabled)
                        {
                            // Load the Current Cart and create the product message
                            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                            IShoppingCart cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");

                            productMessage = MessageCreator.CreateLocalizedStatusMessageText(cart);
                        }
                        else
                        {
                            _statusMessageText = string.Format("{0} ",
                                MediaSupport.Instance.GetTextStringSubst(
                                    TextDbKeyPrefix + ".Phrase.Product" + 2 + (char)('A' + 0),
                                    StatusUpdateProviderID));
                        }

                        // Attempt to load the store info from the configuration as defined in #2382.
                        if (IsShowRetailerInStatusEnabled)
                        {
                            try
                            {
                                storeName = Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreName");
                                storeCity = Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreCity");
                            }
                            catch
                            {
                            }
                            if (!String.IsNullOrEmpty(storeName) && !String.IsNullOrEmpty(storeCity))
                            {
                                // If we're using the Message Creator, include the retailer source of the order in the message (#5653), 
                                // else just add on the current Retailer Phrase
                                if (IsUseMessageCreatorEnabled)
                                    _statusMessageText = string.Format("{0} {1} ",
                                        MediaSupport.Instance.GetTextStringSubst(TextDbKeyPrefix + ".Phrase.Retailer", storeName, storeCity),
                                        MediaSupport.Instance.GetTextString(TextDbKeyPrefix + ".Phrase.And"));
                                else
                                    _statusMessageText = string.Format("{0}{1} ",
                                     _statusMessageText,
                                     MediaSupport.Instance.GetTextStringSubst(
                                         TextDbKeyPrefix + ".Phrase.Retailer" + 2,
                                         storeName, storeCity));
                            }
                        }

                        //10.9: finalize the creation of the message
                        if (IsUseMessageCreatorEnabled)
                        {
                            _statusMessageText = string.Format("{0}{1}",
                                _statusMessageText,
                                MediaSupport.Instance.GetTextStringSubst(
                                    TextDbKeyPrefix + ".Phrase.Product",
                                    productMessage, StatusUpdateProviderID));
                        }
                        else
                        {
                            _statusMessageText = string.Format("{0}{1}",
                                _statusMessageText,
                                MediaSupport.Instance.GetTextString(TextDbKeyPrefix + ".Phrase.Product" + 2 + (char)('A' + 1)));
                        }
                    }
                    catch (Exception e)
                    {
                        _statusMessageText = null;
                        Log.LogErr("get_StatusMessage - exception creating the status message. Returning null.{0}{1}", Environment.NewLine, e);
                    }
                }
                return _statusMessageText;
            }
        }

        // Name of status update - this will be the grayed-out string below the caption 
        //eg. VELNETO Picture Kiosk just printed... title 
        public string StatusName
        {
            get
            {
                string name = "";
                if (Cfg.ValueExists(_CFG_ONLINE_STATUS_PRIVATE, "su_name"))
                    name = Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "su_name");
                return name;
            }
        }

        // Caption - related to name in a way... this is in bold text, so usually a brief description of the image.
        public string StatusCaption
        {
            get
            {
                string caption = "";
                if (Cfg.ValueExists(_CFG_ONLINE_STATUS_PRIVATE, "su_caption"))
                    caption = Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "su_caption");
                return caption;
            }
        }

        // URL for the image to post to Facebook
        public string StatusPictureUrl
        {
            get
            {
                string pictureUrl = "";
                if (Cfg.ValueExists(_CFG_ONLINE_STATUS_PRIVATE, "su_picture"))
                    pictureUrl = Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "su_picture");
                return pictureUrl;
            }
        }

        // URL, will more than likely be the kiosk side ad that has been showing up this whole time.
        public string StatusLink
        {
            get
            {
                string statusLink = "";
                if (Cfg.ValueExists(_CFG_ONLINE_STATUS_PRIVATE, "su_link"))
                    statusLink = Cfg.GetString(_CFG_ONLINE_STATUS_PRIVATE, "su_link");
                return statusLink;
            }
        }

		#endregion

        #region IUpdateOnlineStatusController
        
        /// <summary>
        /// This method can essentially be used as a callback to destroy the VIEW (not the controller)'s
        /// cached status message text.  At view initialization time, if you can find a device, set the
        /// statusmessage back to NUll, leaving it null if you can't.
        /// </summary>
        public void ViewActivated()
        {
            if (_messageCreator != null && _messageCreator is IDisposable)
            {
                ((IDisposable)_messageCreator).Dispose();
            }
            _messageCreator = null;
            _statusMessageText = null;
        }

        /// <summary>
        /// Send off the status update (wait 500ms and try again if failed, until it has
        /// tried 2 times.
        /// </summary>
        /// <returns>true if status update was posted successfully, false if not.</returns>
        public bool SendStatusUpdate()
        {
            var socialNetworkDeviceId = string.Empty;

            if (StatusUpdateProviderID.Equals(MediaSupport.Instance.GetTextString("IPR-FACEBOOK")))
            {
                socialNetworkDeviceId = "IPR-FACEBOOK";
            }

            var socialNetworkDevice = GetSocialDevice(socialNetworkDeviceId);

            if (socialNetworkDevice == null)
            {
                Log.LogDebug("SendStatusUpdate - the device {0} does not implement IIprSocialNetwork, no status will be updated.",
                        socialNetworkDeviceId);

                return false;
            }

            var success = false;

            for (var retryCount = 0; retryCount < RETRY_MAX_COUNT; ++retryCount)
            {
                success = socialNetworkDevice.PostStatusUpdate(
                    StatusName, StatusCaption, StatusLink, StatusPictureUrl, StatusMessage);
                if (success)
                {
                    break;
                }

                // if we were unsuccessful then sleep forb RETRY_SLEEP_BETWEEN_MS
                Thread.Sleep(RETRY_SLEEP_BETWEEN_MS);
            }

            return success;
        }

        /// <summary>
        /// Invoke the controller's navigation to proceed with the existing code,
        /// and take into account of any hooked / attached controller code.
        /// </summary>
        public void NavigateContinue()
        {
            Navigate("continue");
        }
        #endregion

        #region Constants
        private const int RETRY_MAX_COUNT = 2;
        private const int RETRY_SLEEP_BETWEEN_MS = 500;
        #endregion
	}


    /// <summary>
    /// The default implementation for the message creator, this is largely based upon 5670, which allows a
    /// free status update after an order has reached a desired number of certain products.  The algorithm for creation: 
    /// Take the list of current products and the status of the current shopping cart, to create current aggrigations.
    /// Use this list to build the IEnumerable of ProductData objects (as we form it, compare to the PreferredProductMap
    /// based the keys in the list, which represent the ProductTag's partial match, to progressively match product data
    /// (if the existing query fails to be found).
    /// </summary>
    public class PreferredProductMessageCreator : IStatusMessageCreator
    {
        #region Internal Classes
        /// <summary>
        /// Class representing the view of the current content in the cart.
        /// </summary>
        private class ProductData
        {
            public string ProductID { get; set; }
            public string MessageID { get; set; }
            public int Count { get; set; }
        }
        #endregion

        #region Member Variables

        //The Information source of determining the content of the cart.
        private IShoppingCart _cart;

        //The structure containing the string tags to compare to the product ids, and is characterized
        //by the prefrence number with respect to those found in the configuration.
        private Dictionary<string, int> _preferredProductMap = null;
        #endregion

        #region Properties

        //Gets the current products in the cart, and does aggrigation working off the tag name (ProductTag) of the product
        private IEnumerable<ProductData> CurrentOrderProductIDs
        {
            get
            {
                var results = new List<ProductData>();
                for (int i = 0; i < _cart.NumberOfProducts; i++)
                {
                    IProductInfo pInfo = _cart[i];
                    if (pInfo.NumberOfCopies >= 1)
                    {
                        var result = results.Where(d => d.ProductID == pInfo.ProductTag);
                        if (result == null || result.Count() < 1)
                        {
                            var newProduct = new ProductData();
                            newProduct.ProductID = pInfo.ProductTag;
                            newProduct.Count = 1;
                            results.Add(newProduct);
                        }
                        else
                        {
                            result.First().Count++;
                        }
                    }
                }
                return results;
            }
        }

        //Invoke config API to look at the [OnlineStatusPrivate\PreferredProductMessageCreator\preferred_product_map] section and create a list of tag names to compare to.
        //For example: get all the image tags (availble as possible candidates, but only match if in the current cart.
        //PRINT,Greeting Cards,Blurb,Calendars,Photo gifts,edgelessponsoredprints.
        private Dictionary<string, int> PreferredProductMap
        {
            get
            {
                if (_preferredProductMap == null)
                {
                    _preferredProductMap = new Dictionary<string, int>();
                    string[] productKeys = Cfg.GetValueNames(UpdateOnlineStatusController._CFG_ONLINE_STATUS_PRIVATE + "\\" + "PreferredProductMessageCreator\\preferred_product_map");
                    foreach (var key in productKeys)
                    {
                        _preferredProductMap.Add(key, Cfg.GetInt(UpdateOnlineStatusController._CFG_ONLINE_STATUS_PRIVATE + "\\" + "PreferredProductMessageCreator\\preferred_product_map", key));
                    }
                }
                return _preferredProductMap;
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// The selector for characterization of the product, picking the product that best resembles the order in the cart, so that
        /// customer's do not get a message about their edgeless prints (which have no overriding message) when they've only purchased
        /// one of those type (default behavior of IShoppingCart when giong off the first product from the list).
        /// 
        /// a) if an order has a product that matches one of the products defined in the config as preferred, select the very first one found
        /// 
        /// b) if no match, pick the product with the "most" number of copies.
        /// </summary>
        /// <returns></returns>
        private ProductData GetProductDataForMessage()
        {
            ProductData currentData = null;

            // First check for a match of the preferred products
            var bestProductUsingPreferredProducts =
                CurrentOrderProductIDs                                                      //Get IEnumerable of current products with their counts
                    .SelectMany(data => PreferredProductMap.Keys, (data, name) => new { data = data, name = name })
                                                                                            //Now we have an array of all the comparison options
                    .Where(d => d.data.ProductID.ToLower().Contains(d.name))                //One to N select to match a part of the string only.   
                    .OrderBy(d => PreferredProductMap[d.name])                              //Lowest number wins
                    .Select(d => new { Data = d.data, MessageID = d.name });                //Create new object out of it, OoO won't let us do it in the create step above.
            
            //Pick the best one...
            if (bestProductUsingPreferredProducts != null && bestProductUsingPreferredProducts.Count() > 0)
            {
                currentData = bestProductUsingPreferredProducts.First().Data;
                //Extract the name off the config's remembered "preferred products" list
                currentData.MessageID = bestProductUsingPreferredProducts.First().MessageID;
            }

            //default if we can't do the above, pick the first with the highest number of copies aggrigated for a particular product.
            if (currentData == null)
            {
                var byCount = CurrentOrderProductIDs.OrderByDescending(data => data.Count);
                currentData = byCount.First();
            }

            return currentData;
        }

        #endregion

        #region IStatusMessageCreator Members

        /// <summary>
        /// The main programmatic/code hook to set the initial state of the Text DB key prefix, since the client's
        /// retrieval of interface members might not yet exist (like the controller) at time of construction on
        /// different platforms/projects.
        /// </summary>
        public string TextDBKeyPrefix { private get; set; }

        /// <summary>
        /// Create the localized status message (using MediaTransfer tool formatted strings),
        /// do not wrap the knowledge of where extensibilty is stored in MediaTransfer.
        /// </summary>
        /// <returns>string of the name of the product to use in the message</returns>
        public string CreateLocalizedStatusMessageText(IShoppingCart cart)
        {
            _cart = cart;
            
            ProductData productInfo = GetProductDataForMessage();

            //Product message is useful information if the user just wants to work with retailer information in the message
            if (string.IsNullOrEmpty(productInfo.MessageID))
            {
                //This (old) hack was used in 4.10 to the very clientside's version of the extensibility hook
                //I.e. was an example of how the override currently had to be done.
                var bof = new BOFactory();
                var boCol = (IRowCollection)bof.GetBO("ProductInfoCollection");
                IRow[] productInfoRows = boCol.GetRows(true, "ProductIdentifier = '" + (productInfo.ProductID ?? string.Empty).Replace("'", "''") + "'");
                productInfo.MessageID = (string)productInfoRows[0]["BOFactoryID"];
            }

            //uc, altpaper, all use this to specify a different product name than has been set on the cart.
            string firstMessage = MediaSupport.Instance.GetMetricOrEnglishKey(productInfo.ProductID);
            string productName = MediaSupport.Instance.GetTextString(firstMessage);

            // The S.O.P. is [class].XXX.Phrase.ProductNameGeneric
            if (productName.Equals(firstMessage))
            {
                productName = MediaSupport.Instance.GetTextString(TextDBKeyPrefix + ".Phrase.ProductNameGeneric");
            }

            string productNumber = string.Format("{0}.{1}", TextDBKeyPrefix, productInfo.MessageID);
            string message = MediaSupport.Instance.GetTextString(productNumber);
            //Default behavior for free text PoF orders - catch that format exception, replace with the product name
            if (productNumber.Equals(message))
            {
                return productName;
            }
            return string.Format(message, productName);
        }
        #endregion
    }
}
