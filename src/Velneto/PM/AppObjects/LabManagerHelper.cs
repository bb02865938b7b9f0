/*
 * Wraps a lazily created lab manager client and a settings store so callers can read and write the
 * lab manager server name, test connectivity, and submit, confirm or cancel a session's order. The
 * main path is GetExpectedOrderCompletionTime. It pulls the cart, the session-state table and the
 * pricing helper from a task session and pings the lab manager. It then rewrites per-item price
 * overrides in cents and stamps package and film drop-off attributes on the cart. Finally it
 * requests the order and writes the returned pickup time and order id back to the cart and session
 * state, which CancelOrder later reads. Product page sizes are cached per product id in two
 * hashtables, and the row filters built for lookups have their single quotes doubled.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;
using System.Xml.XPath;
using System.Windows.Forms;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using LABMANAGERSERVICELib;

namespace Velneto.PM.AppObjects
{
    using ShoppingCart = Velneto.RetailPlatform.ShoppingCart.ShoppingCart;
    /// <summary>
    /// One instance keeps the client, the order id from the last request and the page size caches
    /// in fields, and each order request overwrites _orderid.
    /// </summary>
    public class LabManagerHelper
    {
        /// <summary>
        /// Parent settings key under which each service GUID has its own subkey; Path.Combine joins
        /// it with a GUID to form the key that holds the server name.
        /// </summary>
        private const string labManagerServiceRegistryPath = "LabManagerServiceRegistry";
        /// <summary>
        /// Settings section holding the two GUID values read by LabManagerServerName.
        /// </summary>
        private const string labManagerPrivateValues = "LabManagerPrivate";
        /// <summary>
        /// The getter reads only this GUID, while the setter writes the server name under both this
        /// GUID and the class GUID when each is present.
        /// </summary>
        private const string serviceGUIDValueName = "LabManagerServiceAppID";
        private const string serviceClassGUIDValueName = "LabManagerServiceClassAppID";
        private const string labManagerEnabled = "UM_LAB_MANAGER_ENABLED";
        /// <summary>
        /// Value name of the server name inside each GUID subkey.
        /// </summary>
        private const string labManagerServerName = "RemoteServerName";
        /// <summary>
        /// Created in the constructor and used by every member, including the LabMgrClient getter,
        /// so that getter must not run before construction finishes.
        /// </summary>
        private LoggingHelper m_EventLogger;

        /// <summary>
        /// Order id returned by reference from OrderRequestWithCart. It is reset to null before
        /// each request and copied onto the cart afterwards.
        /// </summary>
        private string _orderid;

        /// <summary>
        /// Product count of the cart at the last priced request; it is set only when pricing is
        /// enabled.
        /// </summary>
        private int _totalProducts;

        /// <summary>
        /// Backing field for LabMgrClient; it stays null until the first access.
        /// </summary>
        private LabMgrClient _lmc;

        /// <summary>
        /// property for getting the lab manager client
        /// </summary>
        private LabMgrClient LabMgrClient
        {
            // Creates and initializes the client on first access and reuses it afterwards. If Init
            // returns false, the failure is only logged and the same object is still cached and
            // returned, so callers wrap their use in try/catch.
            get
            {
                if (_lmc == null)
                {
                    _lmc = new LabMgrClient();
                    if (_lmc == null)
                    {
                        m_EventLogger.LogErr("Failed to allocate the LabMgrClient object!");
                    }
                    if (!_lmc.Init())
                    {
                        m_EventLogger.LogErr("Failed to initialize the LabMgrClient object!");
                    }
                }
                return _lmc;
            }
        }

        /// <summary>
        /// Width per product id, filled by GetProductPageSizeRequirements. A failed lookup caches
        /// 0.
        /// </summary>
        private Hashtable productPageWidths;

        /// <summary>
        /// Height per product id, filled the same way as the widths.
        /// </summary>
        private Hashtable productPageHeights;

        /// <summary>
        /// LabManagerHelper
        /// </summary>
        public LabManagerHelper()
        {
            // The logger source name identifies this helper; both caches start empty and fill on
            // demand.
            m_EventLogger = new LoggingHelper("LabManagerHelper");
            this.productPageWidths = new Hashtable();
            this.productPageHeights = new Hashtable();
        }

        /// <summary>
        /// is ApexLabManagerEnabled
        /// </summary>
        public bool APEXLabManagerEnabled
        {
            // Reads PromiseTimeEnabled through the ILmClient view of the shared client. Any
            // exception, including one raised while creating the client, is logged and yields
            // false.
            get
            {
                try
                {
                    ILmClient lm = LabMgrClient;
                    return lm.PromiseTimeEnabled;
                }
                catch (Exception ex)
                {
                    m_EventLogger.LogErr("Could not get Apex Labmanager Enabled Value. ");
                    return false;
                }
            }
        }

        /// <summary>
        /// is LabManagerEnabled
        /// </summary>
        public bool LabManagerEnabled
        {
            get
            {
                // Backed by the shared BtcSettings singleton, so the setter changes the value for
                // every reader of that setting, not only for this helper.
                return (BtcSettings.Instance.LabManagerEnabled);
            }
            set
            {
                BtcSettings.Instance.LabManagerEnabled = value;
            }
        }

        /// <summary>
        /// Lab Manager Server Name
        /// </summary>
        public string LabManagerServerName
        {
            // Two-step lookup: the service GUID comes from the private section, then the server
            // name comes from the registry path combined with that GUID. For example, GUID value G
            // reads RemoteServerName under LabManagerServiceRegistry joined with G. Each step logs
            // and returns an empty string on exception instead of throwing.
            get
            {
                string serviceGuid = "";
                try
                {
                    // get the service guid from the App registry
                    serviceGuid = Cfg.GetString(LabManagerHelper.labManagerPrivateValues, LabManagerHelper.serviceGUIDValueName, "");
                }
                catch (Exception ex)
                {
                    m_EventLogger.LogErr("Could not get ServiceGuid. Key=LabManagerPrivate Value=LabManagerServiceAppID");
                    return "";
                }
                try
                {
                    // Path.Combine with an empty second part would return the bare registry path,
                    // so an empty GUID stops here with an empty string.
                    if (serviceGuid == "")
                        return "";
                    //Get ServerName from LabManagerServiceRegistry\\{GUID}\\RemoteServerName
                    string key = Path.Combine(LabManagerHelper.labManagerServiceRegistryPath, serviceGuid);
                    string serverName = Cfg.GetString(key, LabManagerHelper.labManagerServerName, "");
                    return serverName;
                }
                catch (Exception ex)
                {
                    m_EventLogger.LogErr("Could not get ServerName. Key=" + Path.Combine(LabManagerHelper.labManagerServiceRegistryPath, serviceGuid) + " Value=RemoteServerName");
                    return "";
                }
            }
            // Writes the same name under the service GUID subkey and the service class GUID
            // subkey, skipping either GUID that is empty. Unlike the getter, the setter catches no
            // exceptions from Cfg.
            set
            {
                //Set this value in two places if they exist
                string serviceGuid = Cfg.GetString(LabManagerHelper.labManagerPrivateValues, LabManagerHelper.serviceGUIDValueName, "");
                string serviceClassGuid = Cfg.GetString(LabManagerHelper.labManagerPrivateValues, LabManagerHelper.serviceClassGUIDValueName, "");
                if (serviceGuid != "")
                {
                    //Set ServerName from LabManagerServiceRegistry\\{GUID}\\RemoteServerName
                    string key = Path.Combine(LabManagerHelper.labManagerServiceRegistryPath, serviceGuid);
                    Cfg.SetString(key, labManagerServerName, value);
                }
                if (serviceClassGuid != "")
                {
                    //Set ServerName from LabManagerServiceRegistry\\{GUID}\\RemoteServerName
                    string key = Path.Combine(LabManagerHelper.labManagerServiceRegistryPath, serviceClassGuid);
                    Cfg.SetString(key, labManagerServerName, value);
                }
            }
        }

        /// <summary>
        /// GenerateLabOrderID
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public string GenerateLabOrderID(Guid sessionID)
        {

            // Takes the last four characters of the cart's Phone1 customer attribute, so
            // 5551234567 gives 4567, and stores them on the cart as labid. Returns null when there
            // is no cart, no phone value, or a phone shorter than four characters.
            ISession taskSsn = SessionManager.Instance.GetTaskSession(sessionID);
            ShoppingCart shopcart = taskSsn.GetBusinessObject("shopping-cart") as ShoppingCart;
            if (shopcart == null)
            {
                return null;
            }
            object obj = shopcart.GetCustomerAttribute("Phone1");
            if (obj == null)
            {
                return null;
            }
            string phone = obj.ToString();
            if (phone.Length < 4)
            {
                return null;
            }
            // Substring from Length minus 4 is in range because shorter values returned above.
            string spId = phone.Substring(phone.Length - 4, 4);
            shopcart.SetAttribute("labid", spId);
            return spId;
        }

        /// <summary>
        /// CheckLabManagerConnection()
        /// </summary>
        /// <returns></returns>
        public bool CheckLabManagerConnection()
        {
            // Returns true only when Ping succeeds. A false Ping and any exception, including one
            // from creating the client, both give false and are logged at debug level only.
            bool ret = false;

            try
            {
                ILmDiagnostics labMgrDiag = LabMgrClient;
                if (labMgrDiag.Ping())
                {
                    ret = true;
                    m_EventLogger.LogDebug("CheckLabManagerConnection() -- Server is available");
                }
                else
                {
                    m_EventLogger.LogDebug("CheckLabManagerConnection() -- Server is not available");
                }

            }
            catch (Exception e)
            {
                m_EventLogger.LogDebug("CheckLabManagerConnection() -- Exception calling Ping() on LabMgrClient, exception = " + e.ToString());
            }

            return ret;
        }

        /// <summary>
        /// GetExpectedOrderCompletionTime
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public System.DateTime GetExpectedOrderCompletionTime(Guid sessionID)
        {
            // Defaults to a normal, non-film-drop-off order.
            return GetExpectedOrderCompletionTime(sessionID, false);
        }

        /// <summary>
        /// GetExpectedOrderCompletionTime
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public System.DateTime GetExpectedOrderCompletionTime(Guid sessionID, bool filmdropofforder)
        {
            ISession ssn = SessionManager.Instance.GetTaskSession(sessionID);
            Hashtable savedBookingInfo = ssn.GetBusinessObject("session-state") as Hashtable;
            // Premium is decided from the session-state table. Of the fixed arguments that follow,
            // only 35 mm (true) and 12 frames affect the cart, and only for film drop-off orders.
            bool isPremiumProc = IsPremiumProcessing(savedBookingInfo);

            return GetExpectedOrderCompletionTime(sessionID, filmdropofforder, isPremiumProc, true, true, 12, false);
    }

        /// <summary>
        /// GetExpectedOrderCompletionTime
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="filmdropofforder"></param>
        /// <returns></returns>
        public System.DateTime GetExpectedOrderCompletionTime(Guid sessionID, bool filmdropofforder,
                                                                    bool IsPremiumProc, bool Is35MMFilmType, bool IsOneHour,
                                                                    int numberOfFrames, bool IsDouble)
        {
            // 1 Jan 1970 marks failure. Every early return gives this value, and the code compares
            // against it below before setting PCMORDERID.
            DateTime dt = new DateTime(1970, 01, 01); //should be picked up by the client at least after a day
            ShoppingCart sc = null;
            Hashtable bizState = null;
            PricingHelper PH = null;
            Int64 pickupID = 0;
            ISession ssn = null;

            try
            {
                //these are the parameters to this function which we are passed unmodified from the client control
                //filmdropofforder
                //IsPremiumProc,
                //Is35MMFilmType,
                //IsOneHour,
                //numberOfFrames,
                //IsDouble

                //find the shopping cart from session
                ssn = SessionManager.Instance.GetTaskSession(sessionID);
                IOrderAccessor oa = (IOrderAccessor)ssn.GetBusinessObject("order-accessor");
                // The order accessor's Id serves as the pickup id sent to the lab manager and
                // saved as CURRENTORDERID. It is narrowed to int before being widened to Int64.
                pickupID = (int)oa.Order.Id;
                sc = ssn.GetBusinessObject("shopping-cart") as ShoppingCart;
                bizState = ssn.GetBusinessObject("session-state") as Hashtable;
                PH = ssn.GetBusinessObject("pricing-helper") as PricingHelper;

                // All three session objects are required; if any is missing, the method returns
                // the failure date before the lab manager is contacted.
                if ((sc == null) || (bizState == null) || (PH == null))
                {
                    m_EventLogger.LogErr("GetExpectedOrderCompletionTime - could not get session state objects from session");
                    return dt;
                }
            }
            catch (Exception ex)
            {
                m_EventLogger.LogErr("Exception Getting a shopping cart or session state " + ex.ToString());
                return dt;
            }

            try
            {
                // The connectivity check comes first, so an unreachable server returns the failure
                // date without touching the cart's prices or attributes.
                if (!CheckLabManagerConnection())
                {
                    m_EventLogger.LogErr("Could not get a LabManager Connection");
                    return dt;
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("Exception while checking lab manager connection " + e.ToString());
                return dt;
            }

            LABMANAGERSERVICELib.RpLmResult res;
            int orderPriority;
            PickupTimeData[] pickupTimeData = null;
            // Passed by reference to OrderRequestWithCart, which can replace it.
            orderPriority = 0; //0 is normal order processing 
            try
            {
                ILmOrderEntry theOrderEntryIF = LabMgrClient;
                bool bFoundPremiumPKG = false;
                // Cleared so that labid and ordernumber, written after the request, reflect only
                // this request.
                _orderid = null;

                // Price overrides are recomputed only when pricing is enabled; otherwise the cart
                // is sent with whatever prices it already holds.
                if (PricingHelper.PricingEnabled)
                {
                    _totalProducts = sc.NumberOfProducts;
                    // also update the price in case the user made any changes in areaware service that impact price
                    bool btc = false;
                    for (int i = 0; i < _totalProducts; i++)
                    {
                        string ft = "";
                        string productDestinationTag = "";
                        Object serviceLevel = null;
                        string addonProductIdentifier = "";
                        bool hasAddonProducts = false;
                        IShoppingCartItem item = null;

                        // Items come in two shapes. If the indexer returns an item, it exposes
                        // typed properties such as PriceOverride. If it returns null, the item is
                        // read as an IShoppingCartItem through GetItemAt and priced through
                        // attributes.
                        if (sc[i] != null)
                        {
                            btc = IsBTC(sc[i]);
                            ft = sc[i].FulfilledProductTag;
                            productDestinationTag = sc[i].ProductDestinationTag;
                            serviceLevel = sc[i].GetAttribute("serviceLevel");
                        }
                        else
                        {
                            item = sc.GetItemAt(i);
                            btc = IsBTC(item);
                            ft = item.FulfilledProductTag;
                            productDestinationTag = item.ProductDestinationTag;
                            serviceLevel = item.GetAttribute("serviceLevel");

                            // Check if we have Additional pages for this product
                            if (item is ICanHaveAdditionalPages)
                            {
                                SpecialtyPagedProduct spp = item as SpecialtyPagedProduct;
                                if (spp.NumberOfAdditionalPages > 0)
                                {
                                    addonProductIdentifier = spp.AdditionalPageProductIdentifier;
                                    hasAddonProducts = true;
                                }
                            }
                        }

                        //have to do this in the loop, because it doesnt make sense to would lose reference to
                        string productId = GetOutputMapping(ft, filmdropofforder);

                        //quick and dirty mapping of productID -> product code for sending down to the Print & Make Motion-DVD Web Service
                        if (productId.ToUpper().IndexOf("TARGETCD") > -1)
                            bFoundPremiumPKG = true;

                        // do the work of notifying Lab Manager about the transaction, this represents the "order-details"
                        // skip non-btc, and all btc show all btc

                        // Filmdrop off is not a PS destination
                        m_EventLogger.LogDebug("GetExpectedOrderCompletionTime - entering price override section.");
                        m_EventLogger.LogDebug("productID = " + productId + " , FulfilledProductTag = " + ft);

                        // An item is repriced when its destination tag is an enabled lab manager
                        // destination, when the whole order is a film drop-off, or when IsBTC
                        // finds a service level above 1. Other items keep their current price.
                        if (((productDestinationTag != null) && (productDestinationTag.Length > 0) &&
                            (Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.IsEnabledLabManagerDestination(productDestinationTag))) 
                            || filmdropofforder || btc)
                        {
                            // we want to filter the prices so that we are only checking active items

                            PricingLineItem pricelineitem = new PricingLineItem();
                            PricingLineItem addOnpricelineitem = new PricingLineItem();

                            // Starting value for check below..
                            pricelineitem.serviceLevel = -1;

                            // With a service level, the price is looked up by tag and level. If
                            // that lookup leaves serviceLevel at -1, or there is no level at all,
                            // the tag-only lookup in the next block replaces it.
                            if (serviceLevel != null)
                            {
                                // A non-numeric level throws here and is caught by the outer
                                // catch. That abandons the whole request, so OrderRequestWithCart
                                // is never called.
                                int sl = Convert.ToInt32(serviceLevel);
                                pricelineitem = PH[ft, sl];
                                if (hasAddonProducts)
                                    addOnpricelineitem = PH[addonProductIdentifier, sl];
                                m_EventLogger.LogDebug("GetExpectedOrderCompletionTime - section 1 sl: " + sl.ToString() +" , pricelinetitem.amount: " + pricelineitem.amount.ToString());
                            }

                            if (-1 == pricelineitem.serviceLevel)
                            {
                                pricelineitem = PH[ft];
                                m_EventLogger.LogDebug("GetExpectedOrderCompletionTime - section 2 pricelinetitem.amount: " + pricelineitem.amount.ToString());
                                if (hasAddonProducts)
                                    addOnpricelineitem = PH[addonProductIdentifier];
                            }

                            decimal baseprice = new decimal(0);
                            decimal addOnbaseprice = new decimal(0);

                            // The base price is per unit: amount divided by quantity. For example,
                            // amount 3.00 for quantity 12 gives 0.25. A quantity of zero or less
                            // uses the amount as is, and the add-on price follows the same rule in
                            // both branches.
                            if (pricelineitem.quantity > 0)
                            {
                                baseprice = pricelineitem.amount / (decimal)pricelineitem.quantity;
                                if (hasAddonProducts)
                                    addOnbaseprice = (addOnpricelineitem.quantity > 0) ? addOnpricelineitem.amount / (decimal)addOnpricelineitem.quantity : addOnpricelineitem.amount;
                            }
                            else
                            {
                                baseprice = pricelineitem.amount;
                                if (hasAddonProducts)
                                    addOnbaseprice = (addOnpricelineitem.quantity > 0) ? addOnpricelineitem.amount / (decimal)addOnpricelineitem.quantity : addOnpricelineitem.amount;
                            }
                            m_EventLogger.LogDebug("GetExpectedOrderCompletionTime Price: {0}", baseprice.ToString());
                            if (sc[i] != null)
                            {
                                // Overrides are stored in cents, so a base price of 0.25 becomes
                                // 25.
                                sc[i].PriceOverride = (baseprice * 100); //cents
                                m_EventLogger.LogDebug("GetExpectedOrderCompletionTime - section 3 sc[i].PriceOverride: " + sc[i].PriceOverride.ToString() + " , pricelineitem.amount: " + pricelineitem.quantity.ToString());
                            }
                            else
                            {
                                item = sc.GetItemAt(i);
                                decimal overrideVal = (baseprice * 100);
                                m_EventLogger.LogDebug("GetExpectedOrderCompletionTime NOT IProductInfo Price: {0}, overrideVal: {1}", baseprice.ToString(), overrideVal.ToString());
                                // Attribute-shaped items receive the same cents value as a
                                // PriceOverride attribute.
                                item.SetAttribute("PriceOverride", overrideVal);

                                // Added pages sit just before the book's first special back part,
                                // so the loop starts at IndexOfFirstSpecialBackPart minus the
                                // added-page count and prices each of those pages at the add-on
                                // cents. For example, a back part at index 20 with 3 added pages
                                // prices pages 17, 18 and 19.
                                if ((item is ICanHaveAdditionalPages) && (item is IPhotoBook))
                                {
                                    if (hasAddonProducts)
                                    {
                                        // Additional pages/products should have the price animation.  Allow override of price now.
                                        SpecialtyPagedProduct spp = item as SpecialtyPagedProduct;
                                        IPhotoBook pb = item as IPhotoBook;
                                        decimal pageOverride = addOnbaseprice * 100;
                                        int cAdditionalPages = spp.NumberOfAdditionalPages;
                                        int iPage = pb.IndexOfFirstSpecialBackPart - cAdditionalPages;
                                        for (int iAddPage = 0; iAddPage < cAdditionalPages; iAddPage++)
                                        {
                                            pb.GetPage(iPage).SetAttribute("PriceOverride", pageOverride);
                                            iPage++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Package choice: premium with a TARGETCD product on a non-drop-off order gives
                // PremiumPlusCD (id 3); other premium orders give Premium (id 1); non-premium
                // orders give Basic (id 2).
                if (IsPremiumProc)
                {
                    if ((bFoundPremiumPKG) && (filmdropofforder != true))
                    {
                        sc.SetAttribute("picturepackagename", "PremiumPlusCD");
                        sc.SetAttribute("picturepackageid", 3);
                    }
                    else
                    {
                        sc.SetAttribute("picturepackagename", "Premium");
                        sc.SetAttribute("picturepackageid", 1);
                    }
                }
                else
                {
                    sc.SetAttribute("picturepackagename", "Basic");
                    sc.SetAttribute("picturepackageid", 2);
                }

                // Film drop-off orders also get their origin, order type, an input source chosen
                // by Is35MMFilmType, the frame count, and fixed roll, processing and scan
                // settings.
                if (filmdropofforder)
                {
                    sc.SetAttribute("originatingclient", "FilmDropOff");
                    sc.SetAttribute("OrderType", OrderType.FilmDrop);  // 35mm, 120
                    if (Is35MMFilmType)
                    {
                        sc.SetAttribute("InputSource", InputSource.ZTouch35mmDrop);
                    }
                    else
                    {
                        sc.SetAttribute("InputSource", InputSource.ZTouch120Drop);
                    }
                    sc.SetAttribute("FilmDropNumberOfImages", numberOfFrames);
                    sc.SetAttribute("FilmRollType", FilmRollType.SingleRoll);   //Auto-detect single or double roll
                    sc.SetAttribute("ImageProcessing", ImageProcessing.NextGen);  //NextGen
                    sc.SetAttribute("FilmScanResolution", FilmScanResolution.Scan_4_Base);  //Need to set attribute
                }

                // Sends the whole cart under pickupID; on return _orderid, orderPriority and
                // pickupTimeData hold the lab manager's values. Only the first pickup time is
                // read, and only on ltSuccess.
                res = theOrderEntryIF.OrderRequestWithCart(pickupID, sc, ref _orderid, ref orderPriority, ref pickupTimeData);
                if (res == RpLmResult.ltSuccess)
                {
                    dt = pickupTimeData[0].PickupTime;
                    m_EventLogger.LogEvent(EventSeverity.Informational, "orderEntryIF.OrderRequestWithCart returned OK");
                }
                else
                {
                    m_EventLogger.LogEvent(EventSeverity.Warning, "orderEntryIF.OrderRequestWithCart returned a not OK Value: {0}", res);
                }
                // Written even when the result is not a success. In that case time1 holds the
                // failure date, and labid and ordernumber hold whatever _orderid came back,
                // possibly null. CancelOrder later reads ordernumber.
                sc.SetAttribute("time1", dt);
                sc.SetAttribute("labid", _orderid);
                sc.SetAttribute("ordernumber", _orderid);
                // Stored on every completed request, whether or not a pickup time came back.
                bizState["CURRENTORDERID"] = pickupID;
                m_EventLogger.LogEvent(EventSeverity.Informational, "order Id generated by PCM is {0}", pickupID);

                // PCMORDERID is set only when a real pickup time came back. Nothing here clears
                // it, so a true value from an earlier call in the same session stays.
                if (dt.Equals(new DateTime(1970, 01, 01)) == false)
                {
                    bizState["PCMORDERID"] = true;
                }

            }
            catch (Exception e)
            {
                // Any exception after the connection check, including a pricing error, ends here.
                // The method then returns whatever dt holds: the failure date, unless the request
                // had already succeeded.
                m_EventLogger.LogEvent(EventSeverity.Error, "Problem in LabManagerHelper::GetExpectedOrderCompletionTime Exception Log: {0}", e.ToString());
            }
            return dt;
        }

        /// <summary>
        /// Confirms under a lab order id produced by the DLS generator from the order accessor's
        /// Id, not under the _orderid returned by the request, which is only logged. Returns false
        /// when the server is unreachable or any step throws.
        /// </summary>
        public bool ConfirmOrder(ISession ssn)
        {
            try
            {
                if (!CheckLabManagerConnection())
                {
                    return false;
                }
                IOrderAccessor oa = (IOrderAccessor)ssn.GetBusinessObject("order-accessor");
                Velneto.RetailPlatform.LabOrderIDGen.LabOrderIDFactory factory = new Velneto.RetailPlatform.LabOrderIDGen.LabOrderIDFactory();
                Velneto.RetailPlatform.LabOrderIDGen.ILabOrderIDGenerator orderIDGenerator = factory.GetLabOrderIDGen("DLS");
                string outstr = orderIDGenerator.GetLabOrderID((int)oa.Order.Id);
                m_EventLogger.LogEvent(EventSeverity.Informational, "Lab Manager confirming order: {0}", _orderid);
                ILmOrderEntry theNewOrderEntry = LabMgrClient  ;
                // Declares one segment for the order before confirming it as in-store; both calls
                // use the same generated id.
                theNewOrderEntry.SetNumberOfSegments(outstr, 1);
                theNewOrderEntry.ConfirmOrder(outstr, RpLmSegmentation.Segmentation_Instore);
                m_EventLogger.LogInfo("Confirmed order tracking: " + outstr + " to Lab Manager. Exception Log: {0}");
                return true;
            }
            catch (Exception e)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, "Problem confirming order to REALM. Exception Log: {0}", e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Cancels using the ordernumber attribute that GetExpectedOrderCompletionTime wrote on the
        /// cart, and returns the lab manager's own result. A missing session or cart, or any
        /// exception, is logged and returns false.
        /// </summary>
        public bool CancelOrder(Guid sessionID)
        {
            try
            {
                ISession ssn = SessionManager.Instance.GetTaskSession(sessionID);
                object o = ssn.GetBusinessObject("session-state");
                ShoppingCart sc = ssn.GetBusinessObject("shopping-cart") as ShoppingCart;
                ILmOrderEntry theNewOrderEntry = LabMgrClient;
                String orderNumber = (String)sc.GetAttribute("ordernumber");
                return theNewOrderEntry.CancelOrder(orderNumber);
            }
            catch (Exception e)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, "Problem Canceling order to LabManager. Exception Log: {0}", e.ToString());
                return false;
            }
        }

        /// <summary>
        /// GetProductPageSizeRequirements
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        private void GetProductPageSizeRequirements(string productId, out double pageWidth, out double pageHeight)
        {
            // Both outputs start at 0 and return straight from the cache only when both cached
            // values are positive. A cached 0 from a failed lookup therefore triggers a fresh
            // query on the next call for that id.
            pageWidth = 0d;
            pageHeight = 0d;

            if (this.productPageWidths.Contains(productId))
            {
                pageWidth = (double)this.productPageWidths[productId];
            }
            if (this.productPageHeights.Contains(productId))
            {
                pageHeight = (double)this.productPageHeights[productId];
            }
            if (pageWidth > 0 && pageHeight > 0)
            {
                return;
            }

            try
            {
                IBOFactory factory = new BOFactory();
                IRow[] temprows = null;
                IRowCollection productInfoRows = (IRowCollection)factory.GetBO("ProductInfoCollection", true);
                // The id is placed inside a quoted filter literal with its quotes doubled, so A'B
                // is matched as A''B.
                temprows = productInfoRows.GetRows(true, "ProductIdentifier='" + EscapeFilterValue(productId) + "'");
                if (temprows == null || temprows.Length <= 0)
                {
                    m_EventLogger.LogErr("No ProductInfo record for {0} to determine product page requirements; exiting", productId);
                }
                else
                {
                    // With several matching rows the first one wins and a warning is logged.
                    if (temprows.Length > 1)
                    {
                        m_EventLogger.LogWarn("Multiple ProductInfo records for {0} in determining product page requirements; using first one", productId);
                    }
                    if (temprows[0]["PageWidth"] != null)
                    {
                        // Row values are unboxed directly to double. A value stored as another
                        // numeric type throws, is caught below, and leaves that dimension at 0.
                        pageWidth = (double)temprows[0]["PageWidth"];
                    }

                    if (temprows[0]["PageHeight"] != null)
                    {
                        pageHeight = (double)temprows[0]["PageHeight"];
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("Exception trying to get product page size requirements from ProductInfoCollection: " + e.ToString());
            }
            // Results are cached even after an exception or a missing row, so the caches end up
            // holding whatever values were found, including zeros.
            this.productPageWidths[productId] = pageWidth;
            this.productPageHeights[productId] = pageHeight;
        }

        /// <summary>
        /// IsPremiumProcessing
        /// </summary>
        /// <param name="sessionState"></param>
        /// <returns></returns>
        private bool IsPremiumProcessing(Hashtable sessionState)
        {
            // Without a product tag, only the session-state options decide.
            return IsPremiumProcessing(sessionState, null);
        }

        /// <summary>
        /// IsPremiumProcessing
        /// </summary>
        /// <param name="sessionState"></param>
        /// <param name="productTag"></param>
        /// <returns></returns>
        private bool IsPremiumProcessing(Hashtable sessionState, string productTag)
        {
            // Premium when lab-print-option equals the premium option string; with a productTag it
            // also needs the tag to equal LabSettings' standard default size. If that gives false,
            // a service-level-premium-print entry with the same string still makes it premium,
            // whatever the tag. A null table gives false.
            m_EventLogger.LogDebug("IsPremiumProcessing -> productTag: {0}", (productTag == null) ? "NULL" : productTag);

            bool ret = false;

            if (sessionState != null)
            {
                m_EventLogger.LogDebug("IsPremiumProcessing -> sessionState is good.");
                if (sessionState.ContainsKey("lab-print-option"))
                {
                    m_EventLogger.LogDebug("IsPremiumProcessing -> sessionState contains key.");
                    if ((sessionState["lab-print-option"] != null) && ("Processing-KPT Premium" == sessionState["lab-print-option"].ToString()))
                    {
                        m_EventLogger.LogDebug("IsPremiumProcessing -> found lab-print-option.");
                        ret = true;
                        if (productTag != null)
                        {
                            m_EventLogger.LogDebug("IsPremiumProcessing -> productTag is {0}.", productTag);
                            ret = (LabSettings.Instance.PrintProductsStandardSizeDefault == productTag);
                        }
                    }
                }

                if (!ret)
                {
                    if (sessionState.ContainsKey("service-level-premium-print"))
                    {
                        m_EventLogger.LogDebug("IsPremiumProcessing -> found service-level-premium-print.");
                        if ((sessionState["service-level-premium-print"] != null) && ("Processing-KPT Premium" == sessionState["service-level-premium-print"].ToString()))
                        {
                            m_EventLogger.LogDebug("IsPremiumProcessing -> service-level-premium-print is {0}.", sessionState["service-level-premium-print"].ToString());
                            ret = true;
                        }
                    }
                }
            }
            else
            {
                m_EventLogger.LogDebug("IsPremiumProcessing -> sessionState is null.");
            }

            return ret;
        }

        /// <summary>
        /// GetOutputMapping
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="filmdropoff"></param>
        /// <returns></returns>
        private string GetOutputMapping(string productId, bool filmdropoff)
        {
            // Two-step mapping: the product id first goes through its FDO or InternalLab row, then
            // the result goes through a PCM row, and each step keeps its input when no row
            // matches. For example, A maps to B via InternalLab and B maps to C via PCM, giving C;
            // with no rows at all, A comes back unchanged.
            string retVal = productId;

            IBOFactory factory = new BOFactory();
            IRow[] temprows = null;
            IRowCollection opc = (IRowCollection)factory.GetBO("OutgoingProductMapCollection", true);
            if (filmdropoff)
            {
                temprows = opc.GetRows(true, "productIdentifier='" + EscapeFilterValue(productId) + "' AND destination='FDO' ");
                if (temprows.Length > 0)
                {
                    retVal = temprows[0]["externalProductName"].ToString();
                }
            }
            else
            {
                temprows = opc.GetRows(true, "productIdentifier='" + EscapeFilterValue(productId) + "' AND destination='InternalLab' ");
                if (temprows.Length > 0)
                {
                    retVal = temprows[0]["externalProductName"].ToString();
                }
            }

            // now add the productId for Manual Order Entry from Lab Manager(use the external product name form that table
            temprows = opc.GetRows(true, "productIdentifier='" + EscapeFilterValue(retVal) + "' AND destination='PCM' ");
            if (temprows.Length > 0)
            {
                retVal = temprows[0]["externalProductName"].ToString();
            }

            return retVal;
        }

        /// <summary>
        /// EscapeFilterValue
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value stays inside a quoted filter literal, so A'B
            // becomes A''B. Null passes through, and string concatenation then turns it into an
            // empty literal.
            return (value == null) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// IsBTC
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        public bool IsBTC(IProductInfo5 pi)
        {
            // Casts the product to IShoppingCartItem to read serviceLevel. It returns true only
            // for a level above 1, so levels 0 and 1 and a missing level give false. A failed cast
            // or a non-numeric level is caught and gives false.
            try
            {
                Object servicelevel = (pi as IShoppingCartItem).GetAttribute("serviceLevel");
                if (servicelevel == null)
                {
                    m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Does not have a service level set, NOT going to PCM");
                    return false;
                }
                else
                {
                    int sl = Convert.ToInt32(servicelevel);
                    if (sl > 1)
                    {
                        m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Has Service Level: " + servicelevel.ToString() + ", going to PCM");
                        return true;
                    }
                    else
                    {
                        m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Has Service Level: " + servicelevel.ToString() + ", NOT going to PCM");
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("public bool IsBTC(IProductInfo5 pi) threw an exception: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// isBTC
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        public bool IsBTC(IShoppingCartItem pi)
        {
            // Same rule as the IProductInfo5 overload, read directly from the cart item: only a
            // numeric level above 1 gives true, and any exception gives false.
            try
            {
                Object servicelevel = pi.GetAttribute("serviceLevel");
                if (servicelevel == null)
                {
                    m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Does not have a service level set, NOT going to PCM");
                    return false;
                }
                else
                {
                    int sl = Convert.ToInt32(servicelevel);
                    if (sl > 1)
                    {
                        m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Has Service Level: " + servicelevel.ToString() + ", going to PCM");
                        return true;
                    }
                    else
                    {
                        m_EventLogger.LogDebug("Product: " + pi.ProductTag + "Has Service Level: " + servicelevel.ToString() + ", NOT going to PCM");
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr("public bool IsBTC(IProductInfo5 pi) threw an exception: " + e.ToString());
                return false;
            }
        }
    }

}
