using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.AppObjects.PromotionManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ModuleSupport;
using Velneto.PM.ServicePrints;
using Velneto.PM.ShoppingCart;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.DiscountManagers;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.OrderSummary
{
    public class FormOrderSummaryController : KioskFormController,
        FormOrderSummary.IController4
    {
        #region Internal Order Summary class, for organizing order info.

        private class OrderSummary
        {
            #region Consts

            private const string PHOTOGIFTINGCATEGORY = "PGRP_CATALOG_PRODUCTS";

            #endregion
            #region Variables

            MIKE _mike;

            bool _isSummarized = false;
            bool _isCdOrDvdInOrder = false;
            bool _isPhotoBookInOrder = false;
            bool _isPhotoGiftInOrder = false;

            // Key hierarchy:
            // Medium
            //      Destination
            //              Product ID (stored in Hashtable)
            Hashtable _media = new Hashtable();

            private Object _summaryLock = new Object();

            DateTime _dueDate = new DateTime(0);

            #endregion
            public OrderSummary()
            {
            }

            public MIKE MikeObject
            {
                set
                {
                    _mike = value;
                    _isSummarized = false;
                }
            }

            public bool IsCDorDVDInOrder
            {
                get
                {
                    if (!_isSummarized)
                        SummarizeOrder();
                    return _isCdOrDvdInOrder;
                }
            }

            public bool IsPhotoBookInOrder
            {
                get
                {
                    if (!_isSummarized)
                        SummarizeOrder();
                    return _isPhotoBookInOrder;
                }
            }

            public bool IsPhotoGiftInOrder
            {
                get
                {
                    if (!_isSummarized)
                        SummarizeOrder();
                    return _isPhotoGiftInOrder;
                }
            }

            public bool IsDueDateOrder
            {
                get { return false; }
            }

            private int ProductQuantities()
            {
                return ProductQuantities(null, null, null);
            }
            private int ProductQuantities(string productId)
            {
                return ProductQuantities(null, null, productId);
            }

            private int ProductQuantities(string medium, string productId)
            {
                return ProductQuantities(medium, null, productId);
            }

            private int ProductQuantities(string medium, string destination, string productId)
            {
                int quantity = 0;

                // Should not be called unless _isSumarized is true.
                // If there's nothing in the array, return -1
                if (_media.Keys.Count < 1)
                    return -1;

                // Pass in null to get all medium.
                if (medium != null)
                    medium = medium.ToLower();

                // If the medium passed in doesn't exist, return -1.
                if ((medium != null) && (!_media.ContainsKey(medium)))
                    return -1;

                string[] mediumKeys = new String[] { medium };

                // If null, get all medium.
                if (medium == null)
                {
                    mediumKeys = new string[_media.Keys.Count];
                    _media.Keys.CopyTo(mediumKeys, 0);
                }

                foreach (string mediumKey in mediumKeys)
                {
                    Hashtable destinations = (Hashtable)_media[mediumKey];

                    // Pass in null to get all destinations.
                    if (destination != null)
                        destination = destination.ToLower();

                    // If the destination passed in doesn't exist, return -1.
                    if ((medium != null) &&
                        (destination != null) &&
                        (!destinations.ContainsKey(destination)))
                        return -1;

                    string[] destinationKeys = new String[] { destination };

                    // If null, get all destinations.
                    if (destination == null)
                    {
                        destinationKeys = new string[destinations.Keys.Count];
                        destinations.Keys.CopyTo(destinationKeys, 0);
                    }

                    foreach (string destKey in destinationKeys)
                    {
                        Hashtable productIds = (Hashtable)destinations[destKey];
                        // Pass in null to get all product IDs.
                        if (productId != null)
                            productId = productId.ToLower();

                        // If the product ID passed in doesn't exist, return -1.
                        if ((medium != null) &&
                            (destination != null) &&
                            (productId != null) &&
                            (!productIds.ContainsKey(productId)))
                            return -1;

                        string[] productIdKeys = new String[] { productId };

                        // If null, add all product id quantities.
                        if (productId == null)
                        {
                            productIdKeys = new string[productIds.Keys.Count];
                            productIds.Keys.CopyTo(productIdKeys, 0);
                        }

                        foreach (string pIdKey in productIdKeys)
                        {
                            quantity += (int)productIds[pIdKey];
                        }
                    }
                }
                return quantity;
            }

            private void SummarizeOrder()
            {
                lock (_summaryLock)
                {
                    if (_isSummarized)
                        return;

                    if (_mike == null)
                    {
                        return;
                    }

                    try
                    {
                        IProductInstance[] prods = _mike.GetSelectedProducts();

                        if (prods != null)
                        {
                            for (int i = 0; i < prods.Length; i++)
                            {
                                IProductInstance prod = prods[i];

                                if (prod is ICDProductInstance ||
                                    prod is IDVDProductInstance)
                                    _isCdOrDvdInOrder = true;

                                if (prod is IPhotoBookProductInstance)
                                    _isPhotoBookInOrder = true;

                                if (prod is PhotoGiftingProductInstance)
                                    _isPhotoGiftInOrder = true;

                                string mediaType = prod.ProductMediaType.ToLower();

                                if (!_media.ContainsKey(mediaType))
                                    _media.Add(mediaType, new Hashtable());
                                Hashtable destinations = (Hashtable)_media[mediaType];

                                string destination = prod.ProductDestination.ToLower();

                                if (!destinations.ContainsKey(destination))
                                    destinations.Add(destination, new Hashtable());
                                Hashtable productIds = (Hashtable)destinations[destination];

                                if (!productIds.ContainsKey(prod.ProductID))
                                    productIds.Add(prod.ProductID, prod.Quantity);
                                else
                                    productIds[prod.ProductID] =
                                        (int)productIds[prod.ProductID] + prod.Quantity;
                            }
                        }
                    }
                    catch
                    {
                        return;
                    }
                    _isSummarized = true;
                }
            }

            public bool IsItemAPhotoGift(string priceableItemID)
            {
                string[] photoGiftItemIDs = PricingHelper.GetAssignedListOfPriceableItems(PHOTOGIFTINGCATEGORY);

                foreach (string pgi in photoGiftItemIDs)
                {
                    if (pgi == priceableItemID)
                        return true;
                }
                
                return false;
            }
        }
        #endregion Internal Order Summary class, for organizing order info.

        #region Internal variables
        protected const string CS_MenuManager = "MenuManager";
        //constant value to access menu item object
        protected const string MenuItemsKey = "MenuItems";
        //constant value to access state parameters
        protected const string StateParametersValue = "StateParameters";
        //constant value to access state values
        protected const string StateKey = "State";

        /// <summary>
        /// Used to write message to the appropriate logging file.
        /// </summary>
        protected LoggingHelper _logger;

        protected bool _cdUpsellEnabled = true;
        protected bool _retailCDUpsellEnabled = false;
        protected bool _dvdUpsellEnabled = false;
        protected bool _photoBookUpsellEnabled = true;
        protected bool _customButton1Enabled = false;
        protected bool _showOrderMoreButton = true;
        protected bool _showReviewButton = true;
        protected bool _populatedOutputImmediacy;

        protected string _cdUpsellButtonGraphicID;
        protected string _cdUpsellButtonLabelID;
        protected string _customButton1GraphicID;
        protected string _customButton1LabelID;

        protected PricingHelper _pricingHelper;
        protected ActiveDiscountMgr _discountMgr;

        protected PromoInfo[] _promotions;

        protected bool _includeChargeAsItemSold = false;

        // Will have to change if a future MK requires discounts to include charges
        // but LCC does not.
        protected bool mIncludeCharges = false;
        protected bool _seenAlreadyAdded;
        private OrderSummary _summary;
        protected bool _canMakeDVDProduct;
        #endregion

        #region Internal properties

        protected PricingHelper MyPricingHelper
        {
            get
            {
                // Output immediacy changed (by USA) - force a new pricing helper
                if ((string)State["output-immediacy"] != null && ((string)State["output-immediacy"]).Equals("drop-off") ||
                   _pricingHelper == null)
                {
                    ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _pricingHelper = (PricingHelper)sess.GetBusinessObject("pricing-helper");
                    Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");
                    if (sessionState.ContainsKey("UsingKKC"))
                    {
                        _pricingHelper.SetUsingKKC((bool)sessionState["UsingKKC"]);
                    }
                    else
                    {
                        _pricingHelper.SetUsingKKC(false);
                    }
                    return _pricingHelper;
                }
                
                return _pricingHelper;
            }
        }
        #endregion

        #region Constructor

        public FormOrderSummaryController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOrderSummaryController");

            //check to see if custom button needs to be enabled
            if (this.State.Contains("FormOrderSummary.CustomButton"))
            {
                //check to make sure the flag is not empty
                string customButtonFlag = this.State["FormOrderSummary.CustomButton"].ToString();
                if (customButtonFlag != null && customButtonFlag.Length > 0)
                {
                    try
                    {
                        //initialize the custom button information
                        String[] upsellGraphic = customButtonFlag.Split(new char[] { ',' }, 2);
                        _customButton1GraphicID = upsellGraphic[0];
                        _customButton1LabelID = upsellGraphic[1];
                        _customButton1Enabled = true;
                    }
                    catch (Exception)
                    {
                        _customButton1Enabled = false;
                    }
                }
            }
            else
            {
                _customButton1Enabled = false;
            }

            if (this.State.Contains("FormOrderSummary.NoAddMoreProducts"))
            {
                _showOrderMoreButton = false;
            }
        }

        #endregion
        /// <summary>
        /// Used by the Order Summary the find out how many products are in the shopping
        /// cart so that it knows how many buttons to display.
        /// </summary>
        public int LineItemCount
        {
            get
            {
                return MyPricingHelper.Count;
            }
        }

        /// <summary>
        /// Called from the Order Summary to find out how many promotions it
        /// is going to have to display. It's up to the controller to decide
        /// which, if any, should be displayed to the customer.
        /// </summary>
        public int NumberOfPromos
        {
            get
            {
                if (_promotions != null)
                {
                    return _promotions.Length;
                }
                return 0;
            }
        }

        public virtual bool IsPricingEnabled
        {
            get
            {
                return PricingHelper.PricingEnabled;
            }
        }

        public virtual bool IsQualifiedForCoupon
        {
            get
            {
                bool blnQualify = false;
                bool blnCouponEnabled = false;
                blnCouponEnabled = ModuleHelper.Instance.ModuleIsActive("CouponModuleType");
                if (blnCouponEnabled)
                {
                    blnQualify = (_coup.CouponEnabled && _coup.reachThreshold(_pricingHelper));
                }
                return blnQualify;
            }
        }

        public virtual bool IsCDorDVDInOrder
        {
            get
            {
                return _summary.IsCDorDVDInOrder;
            }
        }
        public virtual bool IsPhotoBookInOrder
        {
            get
            {
                return _summary.IsPhotoBookInOrder;
            }
        }
        public bool IsPhotoBookApplication(string appName)
        {
            if (appName.ToLower().Contains("photobook"))
                return true;
            return false;
        }

        public bool CanMakeDVDProduct
        {
            get
            {
                return _canMakeDVDProduct;
            }
        }

        public bool HidePassiveUpsells
        {
            get
            {
                bool hidePassives = State.Contains("FormOrderSummary.NoPassiveUpsell");
                if (!hidePassives)
                {
                    //Check to make sure there is no active upsell disabled message
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                    if (sessionState.Contains("ActiveUpsellsOffered"))
                    {
                        List<String> activeUpsellsOffered = sessionState["ActiveUpsellsOffered"] as List<String>;
                        if (activeUpsellsOffered != null && activeUpsellsOffered.Count > 0 &&
                           activeUpsellsOffered[0].Equals(ActiveUpsellHelper.Instance.NOUPSELLS))
                        {
                            hidePassives = true;
                        }
                    }
                }
                return hidePassives;
            }
        }

        #region IController Members

        /// <summary>
        /// Determines if the cd upsell button should be displayed.
        /// </summary>
        public bool IsCDUpsellEnabled
        {
            get
            {
                return _cdUpsellEnabled || _retailCDUpsellEnabled;
            }
        }

        public bool IsDVDUpsellEnabled
        {
            get
            {
                return _dvdUpsellEnabled;
            }
        }

        public bool IsPhotoBookUpsellEnabled
        {
            get
            {
                return _photoBookUpsellEnabled;
            }
        }

        public string CDUpsellButtonGraphicID
        {
            get
            {
                return _cdUpsellButtonGraphicID;
            }
        }

        public string CDUpsellButtonLabelID
        {
            get
            {
                return _cdUpsellButtonLabelID;
            }
        }

        public string DVDUpsellButtonGraphicID
        {
            get
            {
                return "FormOrderSummary.AddPictureDVD";
            }
        }

        public string DVDUpsellButtonLabelID
        {
            get
            {
                return "FormOrderSummary.AddPictureDVD";
            }
        }

        public virtual bool IsCustomButton1Enabled
        {
            get
            {
                return _customButton1Enabled;
            }
        }

        public string CustomButton1GraphicID
        {
            get
            {
                return _customButton1GraphicID;
            }
        }

        public string CustomButton1LabelID
        {
            get
            {
                return _customButton1LabelID;
            }
        }

        public virtual string TotalLabel
        {
            get
            {
                if (MyPricingHelper.MinimumChargeOverride)
                {
                    string customMinimumChargeText = PricingHelper.MinimumChargeCustomName;
                    return (customMinimumChargeText.Length > 0) ? customMinimumChargeText : "Pricing.MinimumOrder";
                }

                return "FormOrderSummary.TotalLabel";
            }
        }

        public string TotalAmountFormatted
        {
            get
            {
                decimal total;
                total = MyPricingHelper.Total;
                return PricingHelper.FormatAmount(total);
            }
        }

        public virtual void EnteringForm()
        {
            _retailCDUpsellEnabled = false;
            _cdUpsellEnabled = false;
            _dvdUpsellEnabled = false;
            _photoBookUpsellEnabled = false;

            _canMakeDVDProduct = false;

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = null;
            if (session != null)
            {
                mike = (MIKE)session.GetBusinessObject("mike");
            }
            
            if (mike == null)
            {
                _logger.LogErr("FormOrderSummaryController.EnteringForm --> Failed to get the MIKE object. Not all order information will be accurate.");
            }
            else
            {
                // Update the quantities based on inclusions, empty bays, and quantity limits
                mike.AdjustOrder();
            }

            _summary = new OrderSummary();
            _summary.MikeObject = mike;

            if (!PricingHelper.PricingEnabled)
            {
                MyPricingHelper.IncludeChargesWhetherPricingHasBeenEnabled = mIncludeCharges;
            }

            // This is required for the method 'ProcessLineItems' to know how to 
            // grab the service level of each item.
            MyPricingHelper.SortByServiceLevel = true;
            
            try
            {
                MyPricingHelper.Refresh();
            }
            catch (Exception pricingException)
            {
                _logger.LogErr("FormOrderSummaryController error getting price data: {0}", pricingException.ToString());

                KioskMessageBox pricingError = new KioskMessageBox();

                pricingError.ButtonDatabaseKeys = "Dialog.Button.Retry,Dialog.Button.Previous";
                pricingError.LabelDatabaseKeys = "ICE_BTN_STARTOVER,Common.Previous";
                pricingError.AutoDismissButtonIndex = 0;
                pricingError.AutoDismissSeconds = 0;
                pricingError.BackgroundDatabaseKey = "Dialog.Background.Info";
                pricingError.MessageDatabaseKey = "FormOrderSummary.PricingError";

                pricingError.ShowDialog();
                int buttonPressed = pricingError.ButtonPressed;
                pricingError.Dispose();
                pricingError = null;

                if (buttonPressed == 0)
                {
                    HandleStartOver();
                }
                else
                {
                    HandlePrevious();
                }
                return;
            }

            _populatedOutputImmediacy = false;
            bool isRuckzuck = false;
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;

            if (!sessionState.ContainsKey("output-immediacy") && State.Contains("output-immediacy"))
            {
                // Ought to set this to kioskprefetch, because that's the only one we cover for output immediacy.
                sessionState["output-immediacy"] = State["output-immediacy"];
                _populatedOutputImmediacy = true;

                string immediacy = (string)State["output-immediacy"];
                // If the immediacy is ruckzuck of some sort, we never want to upsell CDs or DVDs, because there's no
                // way to ruckzuck these, they're always non-ruckzuck.
                if (immediacy.Contains("ruckzuck"))
                {
                    isRuckzuck = true;
                    _cdUpsellEnabled = false;
                    _dvdUpsellEnabled = false;
                }
            }

            if (sessionState.ContainsKey("FormOrderSummary.Seen"))
            {
                _seenAlreadyAdded = true;                
            }
            else
            {
                _seenAlreadyAdded = false;
                sessionState["FormOrderSummary.Seen"] = true;
            }

            if (UserModeSettings.IsEnabled("UM_INLINE_DVD_UPSELL_ENABLED"))
            {
                _dvdUpsellEnabled = true;
            }

            DeviceHelper deviceHelper = new DeviceHelper();
            _canMakeDVDProduct = deviceHelper.CanMakeDVDProductInternal(State, "make-quick-dvd");

            if (UserModeSettings.IsEnabled("UM_INLINE_PHOTOBOOK_UPSELL_ENABLED"))
            {
                _photoBookUpsellEnabled = true;
            }

            RetailerCDHelper.GetCDUpsellsToOffer(State, ref _cdUpsellEnabled, ref _retailCDUpsellEnabled);

            if (isRuckzuck)
            {
                _cdUpsellEnabled = false;
                _dvdUpsellEnabled = false;
            }

            session = SessionManager.Instance.GetTaskSession(State.TaskId);
            KpkShoppingCart cart = (KpkShoppingCart)session.GetBusinessObject("shopping-cart");

            // If off-site applications are disabled, can't upsell any CD/DVD applications
            if (UserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
            {
                ProductTally tally = new ProductTally();
                tally.TallyCart(cart);
                int cdCount = tally.GetCount(ProductTally.ProductType.RetailCD, ProductTally.CountType.Quantity);
                int dvdCount = tally.GetCount(ProductTally.ProductType.RetailDVD, ProductTally.CountType.Quantity);
                if (cdCount > 0 || dvdCount > 0)
                {
                    _cdUpsellEnabled = false;
                    _dvdUpsellEnabled = false;
                }
            }

            _promotions = PromotionManager.GetUpsellPromos(this.State);

            _cdUpsellButtonGraphicID = "FormOrderSummary.AddPictureCD";
            _cdUpsellButtonLabelID = "FormOrderSummary.AddPictureCD";

            if (_cdUpsellEnabled && EnablerManager.IsDeviceEnabled("APEXRimage"))
            {
                _cdUpsellButtonGraphicID = "TabbedTopScreen.Quad.RimageCD";
                _cdUpsellButtonLabelID = "FormOrderSummary.AddRimageIndexCD";
            }
            else if (_retailCDUpsellEnabled && _cdUpsellEnabled)
            {
                _cdUpsellButtonGraphicID = "FormOrderSummary.AddBasicCD";
                _cdUpsellButtonLabelID = "FormOrderSummary.AddBasicCD";
            }
            else if (_retailCDUpsellEnabled)
            {
                RetailerCDHelper retailerCDHelper = new RetailerCDHelper();
                _cdUpsellButtonGraphicID = retailerCDHelper.AppButtonKey;
                _cdUpsellButtonLabelID = retailerCDHelper.AppButtonLabel;
            }

            // Initialize the "upsell-application-name" state for the upsell launcher contract.
            // This can change based on WHICH cd/dvd app upsell button was pressed, or actually just where we came from.
            if (State.Contains("upsell-application-name"))
                State.Remove("upsell-application-name");

            _coup = new CouponHelper();
            _discountMgr = cart.GetDiscountMgr();
        }

        private CouponHelper _coup;

        public virtual void ExitingForm()
        {
            MyPricingHelper.SortByServiceLevel = false;
            MyPricingHelper.Refresh();
        }

        /// <summary>
        /// Called by the form to signal that the user pressed the 
        /// <b>More shopping</b> button.
        /// </summary>
        public virtual void MoreShoppingPressed()
        {
            MaintainImageSource();
            if (State.Contains("GC-output-immediacy"))
                State.Remove("GC-output-immediacy");
            Navigate("moreShopping");
        }

        /// <summary>
        /// Called by the form to signal that the user pressed the <b>Review 
        /// items</b> button so that we can do any special handing that is needed.
        /// </summary>
        public virtual void ReviewItemsPressed()
        {
            Navigate("reviewItems");
        }

        /// <summary>
        /// Called by the form to signal that the user is trying to navigate 
        /// to the temporarily custom Simply Photos screen so that we can do 
        /// any special handing that is needed.
        /// </summary>
        public virtual void CustomButton1Pressed()
        {
            MaintainImageSource();
            Navigate("customButton1");
        }

        /// <summary>
        /// Called by the form to signal that the user pressed the button to add 
        /// a CD to the current order. We also pick which CD application/workflow
        /// to send them to depending on whether the Rimage device is enabled.
        /// </summary>
        public virtual void AddCDPressed()
        {
            MaintainImageSource();

            string upsellApplicationName = "AddCDToOrder";
            string launcherToInvoke = "addCDtoOrder";

            if (EnablerManager.IsDeviceEnabled("APEXRimage"))
            {
                upsellApplicationName = "AddRimageIndexCDToOrder";
                launcherToInvoke = "addRimageCDtoOrder";
            }

            if (State.Contains("upsell-application-name"))
                State["upsell-application-name"] = upsellApplicationName;
            else
                State.Add("upsell-application-name", upsellApplicationName);

            SetStateValues(upsellApplicationName);

            Navigate(launcherToInvoke);
        }

        /// <summary>
        /// Called by the form to signal that the user pressed the 
        /// <b>Add a DVD to your order</b> button to add 
        /// a DVD to the current order. 
        /// </summary>
        public virtual void AddDVDPressed()
        {
            MaintainImageSource();
            if (State.Contains("upsell-application-name"))
                State["upsell-application-name"] = "AddDVDToOrder";
            else
                State.Add("upsell-application-name", "AddDVDToOrder");

            SetStateValues("AddDVDToOrder");
            Navigate("addDVDtoOrder");
        }

        /// <summary>
        /// Called by the form to signal that the user pressed one of the promo
        /// buttons, this method will figure out which promo was selected and
        /// send the user off into that function.
        /// </summary>
        /// <param name="appToLaunch"></param>
        public virtual void PromoButtonPressed(string appToLaunch)
        {
            MaintainImageSource();
            State["app-to-launch"] = appToLaunch;
            Navigate("launch-app");
        }

        /// <summary>
        /// Called by the form to signal that the user pressed the 
        /// <b>Discount code</b> button so that we can do any special 
        /// handing that is needed.
        /// </summary>
        public virtual void DiscountCodePressed()
        {
            Navigate("discountCode");
        }

        /// <summary>
        /// Retrieves the name of the product at the specified index. This method
        /// should return the text that is displayed in the list box.
        /// This name will be a concatenation of product name + service level,
        /// if the service level flag is enabled in the Configset.
        /// </summary>
        /// <param name="itemIndex">Index of the line item</param>
        /// <returns>Name of the line item</returns>
        public virtual string GetLineItemName(int itemIndex)
        {
            _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> enter.");
            // append the service level name to the actual product name

            string name = MyPricingHelper[itemIndex].name;

            if (EnablerManager.IsDeviceEnabled("APEX"))
            {
                PricingLineItem lineItem = MyPricingHelper[itemIndex];
                string levelName = null;

                // Only products with proper service levels.
                if (0 < lineItem.serviceLevel && lineItem.destination != null && lineItem.destination != "")
                {
                    bool isServicePrint = ServiceLevelHelper.ProductIsServicePrint(lineItem.sku);

                    if (isServicePrint)
                    {
                        _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> Service print.\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'", lineItem.identifier, lineItem.destination, lineItem.serviceLevel);

                        ServicePrint print = ServiceLevelHelper.ServicePrintFromSession(State);

                        if (print == null)
                        {
                            _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> trying to get service print from State.");
                            print = ServiceLevelHelper.ServicePrintFromState(State);
                        }

                        if (print != null)
                        {
                            _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> got print {0}.", print.ServicePrintId);

                            if (print.UseCustomText)
                            {
                                _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> using custom text.");
                                levelName = print.CustomText;
                            }
                            else
                            {
                                _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> using default text.");
                                _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> Service print. Found string '{0}'.\nProduct ID '{1}'\nDestination '{2}'\nService level '{3}'", levelName, lineItem.identifier, lineItem.destination, lineItem.serviceLevel);
                                levelName = MediaSupport.Instance.GetTextString(print.DatabaseMenuTag);
                            }
                        }
                        else
                        {
                            isServicePrint = false;
                            _logger.LogWarn("FormOrderSummaryController.GetLineItemName -> Service print is null, shouldn't have happened!\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'", lineItem.identifier, lineItem.destination, lineItem.serviceLevel);
                        }
                    }

                    if (!isServicePrint)
                    {
                        _logger.LogWarn("FormOrderSummaryController.ProcessLineItems -> Not a service print.\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'", lineItem.identifier, lineItem.destination, lineItem.serviceLevel);

                        string destMediaType = DestinationMgr.Mgr.GetPropertyForDestination(lineItem.destination, "MediaType");
                        if (UserModeSettings.IsEnabled("UM_ALWAYS_SHOW_SERVICE_LEVEL_ON_ORDER_SUMMARY") &&
                            destMediaType != null && !destMediaType.Equals("gifting") && !destMediaType.ToLower().Equals("hub"))
                            levelName = BtcSettings.Instance.BTCServiceLevelLocalizedString(destMediaType, lineItem.serviceLevel);

                        _logger.LogDebug("FormOrderSummaryController.ProcessLineItems -> Not a service print. Found string '{0}'.\nProduct ID '{1}'\nDestination '{2}'\nService level '{3}'", levelName, lineItem.identifier, lineItem.destination, lineItem.serviceLevel);
                    }
                }
                else
                {
                    // Some items, like mixed media can have no destination because that's up to the item that they are in.
                    _logger.LogWarn("FormOrderSummaryController.GetLineItemName -> Invalid service level.\nProduct ID '{0}'\nDestination '{1}'\nService level '{2}'", lineItem.identifier, lineItem.destination, lineItem.serviceLevel);
                }

                if (levelName != null && 0 < levelName.Length)
                {
                    // Note: changing the sep would break many longstanding places that depend on it,
                    //       such as service levels admin.
                    name = name + " - " + levelName;
                }
                else
                {
                    _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> levelName for name '{0}' is null or empty.", name);
                }
            }

            // Replace any returns or line feeds with space because the list box does not support them
            // and prints as boxes.
            if (!string.IsNullOrEmpty(name))
            {
                name = name.Replace("\r\n", " ");
                name = name.Replace('\r', ' ');
                name = name.Replace('\n', ' ');
            }

            _logger.LogDebug("FormOrderSummaryController.GetLineItemName -> exit with name {0}.", name == null ? "NULL" : name);

            return name;
        }

        /// <summary>
        /// Retrieves the quantity of the product at the specified index, ignoring
        /// any <b>charge</b> types of line items. This method
        /// should return the integer in the quantity column of the list box (unless
        /// the item is a charge item).
        /// </summary>
        /// <param name="itemIndex">Index of the line item</param>
        /// <returns>Quantity of the line item</returns>
        public virtual int GetLineItemQuantity(int itemIndex)
        {
            PricingLineItem lineItem = MyPricingHelper[itemIndex];
            if (lineItem.type == PricingLineItem.LineType.Charge && lineItem.quantity > 0 &&
               !_includeChargeAsItemSold)
            {
                return 0;
            }
            return lineItem.quantity;
        }

        /// <summary>
        /// Retrieves the formatted amount of the product at the specified index 
        /// (* quantity). This method should return the string in the amount column
        /// of the list box.
        /// </summary>
        /// <param name="itemIndex">Index of the line item</param>
        /// <returns>Formatted amount of the line item</returns>
        public virtual string GetLineItemAmountFormatted(int itemIndex)
        {
            return PricingHelper.FormatAmount(MyPricingHelper[itemIndex].amount);
        }

        /// <summary>
        /// The text to use for this promo button.
        /// </summary>
        /// <param name="index">Index of the promo to grab the information from</param>
        /// <returns>This promo's ID</returns>
        public string GetPromoButtonText(int index)
        {
            return _promotions[index].PromoName;
        }

        /// <summary>
        /// The graphic to use for this promo button.
        /// </summary>
        /// <param name="index">Index of the promo to grab the information from</param>
        /// <returns>This promo's ID</returns>
        public string GetPromoButtonGraphic(int index)
        {
            return _promotions[index].PromoGraphic;
        }

        /// <summary>
        /// The application name to use for this promo button.
        /// </summary>
        /// <param name="index">Index of the promo to grab the information from</param>
        /// <returns>This promo's ID</returns>
        public string GetPromoButtonApplication(int index)
        {
            return _promotions[index].PromoAppNav;
        }

        /// <summary>
        /// Signal that is sent to the form to determine if the previous button should
        /// be visible. This is based on the number of times the next screen has been
        /// called.
        /// </summary>
        public virtual bool PreviousVisible
        {
            get
            {
                if (!this.State.Contains("history"))
                {
                    return true;
                }
                Stack stack = this.State["history"] as Stack;
                if (stack == null)
                {
                    return true;
                }
                return (stack.Count > 0);
            }
        }

        public bool ShowOrderMoreButton
        {
            get
            {
                return _showOrderMoreButton;
            }
            set
            {
                _showOrderMoreButton = value;
    }
        }

        public bool ShowReviewButton
        {
            get
            {
                return _showReviewButton && LineItemCount > 0;
            }

            set
            {
                _showReviewButton = value;
            }
        }

        public bool IsDueDateOrder
        {
            get
            {
                return _summary.IsDueDateOrder;
            }
        }


        public virtual string NextActiveUpsell()
        {
            return null;
        }

        public virtual void DoActiveUpsell(string upsell)
        {
        }

        #endregion

        /// <summary>
        /// Initiates the sequence to cancel order and return to home
        /// </summary>
        public override bool HandleStartOver()
        {
            MaintainImageSource();
            RemoveOutputImmediacy();
            RestoreOverwrittenStateValues();
            EndTask(new TaskEndOptions("EndAbandon"));
            return true;
        }

        public virtual bool IsPhotoGiftInOrder
        {
            get
            {
                return _summary.IsPhotoGiftInOrder;
            }
        }

        public bool LineItemShowPricing(int index)
        {
            return _summary.IsItemAPhotoGift(MyPricingHelper[index].identifier) &&
                   MyPricingHelper[index].amount != 0;
        }
        #region IController2 Members

        /// <summary>
        /// Initiates the the process of adding the coupon (if enabled)
        /// and then begins the checkout process.
        /// </summary>
        public override void HandleAction()
        {
            if (IsQualifiedForCoupon)
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                IShoppingCart cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
                Hashtable hash = new Hashtable();
                string attValue = _coup.CouponDescription;
                hash.Add("description", attValue);
                attValue = _coup.Product1Threshold.ToString();
                hash.Add("threshold", attValue);
                attValue = _coup.CouponID;
                cart.SetOrderAttribute("couponIdentifier", attValue, hash);
            }

            if (Velneto.PM.AppObjects.CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled)
            {
                Velneto.PM.AppObjects.CrashCheckpointSupport.Instance.TimedBasedCrashCheckpointsActive = false;
            }
            base.HandleAction();
        }

        /// <summary>
        /// Return to previous screen
        /// </summary>
        public override void HandlePrevious()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            if (!_seenAlreadyAdded)
            {
                sessionState.Remove("FormOrderSummary.Seen");
            }
            RemoveOutputImmediacy();
            RestoreOverwrittenStateValues();
            base.HandlePrevious();
        }

        protected override string ActionNavigateValue
        {
            get
            {
                return "checkout";
            }
        }

        #endregion

        #region Upsell launcher contract support.

        /// <summary>
        /// Called from ISession state helper processing when a particular upsell button is pressed.
        /// </summary>
        /// <param name="upsellAppName">Name of the upsell app, like AddDVDToOrder for example.</param>
        protected void SetStateValues(string upsellAppName)
        {
            // First, be sure there are no 'old' values hanging onto the State that we might have overwritten.
            RestoreOverwrittenStateValues();

            string[] stateValues = Cfg.GetString(ConfigUtil.MakePath(CS_MenuManager,
                                               MenuItemsKey,
                                               upsellAppName),
                                               StateParametersValue, "").Split(new char[] { ',' });

            foreach (string key in stateValues)
            {
                // First, save off any STate values that are about to be overwritten so we don't lose the data.
                if (State.Contains(key))
                {
                    State["pre-upsell-" + key] = State[key];
                }

                State[key] = Cfg.GetString(ConfigUtil.MakePath(CS_MenuManager,
                                                 MenuItemsKey,
                                                 upsellAppName,
                                                 StateKey), key);
            }
        }

        /// <summary>
        /// If it detects any State entries with the name 'pre-upsell-', this will remove
        /// any state values in the target app that we have overwritten and restore the old state.
        /// If this does not call happen, the 'pre-upsell-' state variables can propogate through sessions
        /// which could lead to unexpected results.
        /// </summary>
        protected void RestoreOverwrittenStateValues()
        {
            // We MUST iterate over a separate collection while modifying state within the loop
            // otherwise exceptions can result when trying to modify a collection while iterating over it.
            List<string> toRemove = new List<string>();
            Dictionary<string, string> toAdd = new Dictionary<string, string>();

            foreach (DictionaryEntry entry in State)
            {
                string key = (string)entry.Key;

                if (key.IndexOf("pre-upsell-") == 0)
                {
                    string stateKey = key.Replace("pre-upsell-", "");
                    toAdd[stateKey] = (string)State[key];
                    toRemove.Add(key);
                }
            }

            foreach (string key in toRemove)
            {
                State.Remove(key);
            }

            foreach (KeyValuePair<string, string> entry in toAdd)
            {
                State[entry.Key] = entry.Value;
            }
        }

        /// <summary>
        /// Overridden in subclasses.
        /// </summary>
        protected virtual void RemoveOutputImmediacy()
        {
            if (!_populatedOutputImmediacy)
                return;

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            if (session != null)
            {
                Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                sessionState.Remove("output-immediacy");

                if (State.Contains("GC-output-immediacy"))
                {
                    State.Remove("output-immediacy");
                    State.Remove("GC-output-immediacy");
                }
            }
        }

        protected virtual void MaintainImageSource()
        {
            // Does the user want to utilize only existing Image Source selections?
            // This prevents them from selecting and optionally paying to print images from a CD or DVD that
            // they already paid for.
            if (State.Contains("MaintainImageSource"))
            {
                if (((string)State["MaintainImageSource"]).ToLower().Equals("false"))
                {
                    // Must clear out the current-capture-device session state. This is added by the
                    // GetImageSourceHelper.GetImageSources() method.
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                    sessionState.Remove("current-capture-device");
                    sessionState.Remove("current-input-source-collection");
                }

                State.Remove("MaintainImageSource");
            }

            if (State.Contains("AllowLicensedSourceReuse"))
            {
                if (((string)State["AllowLicensedSourceReuse"]).ToLower().Equals("false"))
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                    sessionState.Remove("current-capture-device");
                    sessionState.Remove("current-input-source-collection");
                }

                State.Remove("AllowLicensedSourceReuse");
            }
        }
        #endregion
        
        #region Order Summary coupon custom funcionality 2

        public bool IsPromoCodeEnabled
        {
            get
            {
                try
                {
                    return _discountMgr.HaveDiscountsThatRequireCodes;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool IsLearnMoreEnabled
        {
            get
            {
                try
                {
                    bool isEnabled = false;
                    IEnumerable<String> learnmoreKey = _discountMgr.GetInfoKey("LearnMore");
                    IEnumerator<String> ie = learnmoreKey.GetEnumerator();
                    ie.MoveNext();
                    if (ie.Current != null)
                    {
                        isEnabled = true;
                    }
                    return isEnabled;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This function gets called to populate the learn more list drop down,
        /// currently only does one.
        /// </summary>
        /// <returns></returns>
        public String[] LearnMoreList()
        {
            String[] learn = null;
            try
            {
                IEnumerable<String> learnmoreKey = _discountMgr.GetInfoKey("LearnMore");
                IEnumerator<String> ie = learnmoreKey.GetEnumerator();
                int i = 0;
                while (ie.MoveNext())
                {
                    if (ie.Current != null)
                    {
                        i++;
                    }
                }
                ie = learnmoreKey.GetEnumerator();
                if (i > 0)
                {
                    learn = new string[i];
                    int j = 0;
                    while (ie.MoveNext())
                    {
                        learn[j] = ie.Current;
                        j++;
                    }
                }
                
            }
            catch (Exception)
            {
            }
            return learn;
        }

        /// <summary>
        /// Method to retrieve the locked info
        /// </summary>
        public void HandleLearnMore()
        {
            Navigate("learnMore");
        }

        public virtual bool HiddenMinimumPrintQtyBySystemConfigFulfilled(out string notFulfilledMsg)
        {
            MinPrintLimitsByServiceLevel mpbsl = new MinPrintLimitsByServiceLevel();
            return mpbsl.Print_MIN_LIMITS_Fulfilled(State, out notFulfilledMsg);
        }
        #endregion
    }
}
