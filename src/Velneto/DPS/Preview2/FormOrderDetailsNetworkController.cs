/*
 * Fills a read-only order-details screen from a shopping cart and an image list stored in the
 * navigator State. EnteringForm resets the cached display strings and the preview product list,
 * then picks up the cart and images; LoadCustomerData must run next to capture the cart's
 * attribute name lists, without which GetCartValue returns only an empty string. GetData sends
 * each display field to a private property that reads cart or product attributes and turns them
 * into localized text through MediaSupport, while GetLabel returns the matching text-string keys.
 * LoadThumbnailData adds one preview product per image, prices are hidden, and the save button
 * only navigates back.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.RetailPlatform.BusinessObjects.Batch;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.DPS.Preview2
{
    // OrderDetailsListItem is used to build a list of label/value pairs to be
    // shown on the kiosk screen.
    public class OrderDetailsListItem
    {
        // Field constant to be looked up in the built-in switch statements
        // in FormOrderDetails2.
        public OrderDetailsTextFields fieldName;

        // Databasekey of the text string in the textstring table.
        public string labelDatabasekey;

        // Value of the field
        public TransparentLabel valueLabel;

        // Constructor
        public OrderDetailsListItem(OrderDetailsTextFields field)
        {
            // Only the field is set here; labelDatabasekey and valueLabel stay null until a caller
            // fills them.
            this.fieldName = field;
        }
    };

    /// <summary>
    /// Serves both the order-details and preview-base interfaces on top of
    /// FormPreviewBase2Controller; _products, _bShowPrices and _pricingcalc are used here but not
    /// declared in this class.
    /// </summary>
    class FormOrderDetailsNetworkController : FormPreviewBase2Controller,
        FormOrderDetails2.IOrderDetails, FormPreviewBase2.IPreviewBase2
    {


        // constants for the order attributes.
        public const string _ORDER_ATTR_FLAGS = "flags";
        /// <summary>
        /// Order-level keys are matched in GetCartValue with exact, case-sensitive string equality
        /// against the cart's attribute and customer attribute name lists, so "firstName" would not
        /// find an attribute named "FirstName".
        /// </summary>
        public const string _ORDER_ATTR_ORDER_NUMBER = "ordernumber";
        public const string _ORDER_ATTR_PREVIEW = "previewrequired";
        public const string _ORDER_ATTR_REDEYE = "autoredeye";
        public const string _ORDER_ATTR_PRIORITY = "prioritylevel";
        public const string _ORDER_ATTR_FIRST_NAME = "firstName";
        public const string _ORDER_ATTR_LAST_NAME = "lastName";
        public const string _ORDER_ATTR_EMAIL = "email";
        public const string _ORDER_ATTR_PHONE_NUMBER = "phone1";
        /// <summary>
        /// The stored value of this attribute is appended to "FormOrderSettings." to build a
        /// text-string key in ImageProcessing.
        /// </summary>
        public const string _ORDER_ATTR_KPT_PROCESSING = "ImageProcessing";
        public const string _ORDER_ATTR_INPUT_SOURCE = "InputSource";
        public const string _ORDER_ATTR_SCAN_RES = "FilmScanResolution";
        public const string _ORDER_ATTR_ORDER_TYPE = "OrderType";
        public const string _ORDER_ATTR_DICE = "FilmDICEApplied";
        public const string _ORDER_ATTR_ROLL_TYPE = "FilmRollType";
        public const string _ORDER_ATTR_ORIGINATOR = "originatingclient";
        public const string _ORDER_ATTR_LAB_ID = "LabID";

        // constants for the attributes on each product in the cart.
        private const string _PROD_ATTR_WHITEBORDER = "hasBorder";
        /// <summary>
        /// Product-level keys are read from each cart product through _cart[i].GetAttribute;
        /// hasBorder must unbox to bool and mediasurface to int, or the reading property falls into
        /// its catch block.
        /// </summary>
        private const string _PROD_ATTR_NUMBER_FULFILLED = "numberfulfilled";
        private const string _PROD_ATTR_COMPLETION_STATUS = "completionstatus";
        private const string _PROD_ATTR_MEDIA_SURFACE = "mediasurface";
        private const string _PROD_ATTR_SERVICE_LEVEL = "servicelevel";
        private const string _PROD_ATTR_CREATOR = "creatorid";
        private const string _PROD_ATTR_LABORDERID = "LabOrderID";

        /// <summary>
        /// Used only to record errors, under the category name given in the constructor.
        /// </summary>
        Velneto.RetailPlatform.Logging.LoggingHelper _log;

        /// <summary>
        /// A single space " " marks these three caches as not yet computed; EnteringForm puts " "
        /// back, and each getter fills its cache on first use.
        /// </summary>
        private string _whiteborder;
        private string _clearcaption;
        private string _mediasurface;
        /// <summary>
        /// Reset to an empty array on every EnteringForm.
        /// </summary>
        private FormPreviewBase2.OrderSummaryEntry[] _prodsum;
        /// <summary>
        /// Taken from the State key "arylstImageSources"; LoadThumbnailData expects each element to
        /// be a FileImageSource.
        /// </summary>
        private ArrayList _images;
        private ShoppingCart _cart;
        /// <summary>
        /// Name snapshots taken by LoadCustomerData; while _cartattributes is null, GetCartValue
        /// returns "" for every key.
        /// </summary>
        private string[] _cartattributes, _customerattributes;

        // Contructor matched with the base class controller
        public FormOrderDetailsNetworkController(Navigator navigator) : base(navigator)
        {
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("OrderDetailsNetworkController");
        }

        /****************************
         * 
         * Required interface methods - FormOrderDetails2.IOrderDetails
         * 
         * ***************************/
        #region OrderDetails Interface

        public string GetData(OrderDetailsTextFields field)
        {
            // Starts as " " so fields without a case, OrderSource, and date fields without a
            // usable value all come back as a single space.
            string strValue = " ";
            switch (field)
            {
                case OrderDetailsTextFields.ClearCaption:
                    strValue = ClearCaption;
                    break;
                case OrderDetailsTextFields.Email:
                    strValue = this.Email;
                    break;
                case OrderDetailsTextFields.EstimatedCompletionTime:

                    // IsOrderComplete is always false in this class, so the estimated branch runs;
                    // EstimatedTime returns " ", whose length 1 fails the > 2 test, and the field
                    // stays " ".
                    if (this.IsOrderComplete)
                    {
                        // The length test skips the one-space placeholder, so DateTime.Parse is
                        // reached only when real text is present.
                        if (CompletionTime.Length > 2)
                        {
                            strValue = DateTimeHelper.I18Ndate(DateTime.Parse(CompletionTime));
                        }
                    }
                    else
                    {
                        if (EstimatedTime.Length > 2)
                        {
                            strValue = DateTimeHelper.I18Ndate(DateTime.Parse(EstimatedTime));
                        }
                    }
                    break;
                 case OrderDetailsTextFields.FirstName:
                    strValue = this.FirstName;
                    break;
                case OrderDetailsTextFields.ImageProcessing:
                    strValue = this.ImageProcessing;
                    break;
                case OrderDetailsTextFields.InputSource:
                    strValue = this.InputSource;
                    break;
                case OrderDetailsTextFields.LastName:
                    strValue = this.LastName;
                    break;
                case OrderDetailsTextFields.OrderID:
                    strValue = this.OrderID;
                    break;
                case OrderDetailsTextFields.PhoneNumber:
                    strValue = this.PhoneNum;
                    break;
                case OrderDetailsTextFields.PickupTime:
                    // Make sure there is actually a value.
                    if (PickupTime.Length > 2)
                    {
                        strValue = DateTimeHelper.I18Ndate(DateTime.Parse(PickupTime));
                    }
                    break;
                case OrderDetailsTextFields.PrintSurface:
                    strValue = this.PrintSurface;
                    break;
                case OrderDetailsTextFields.Priority:
                    strValue = this.Priority;
                    break;
                case OrderDetailsTextFields.TotalImages:
                    // _products grows only through LoadThumbnailData, so this reads "0" until
                    // thumbnails have been loaded.
                    strValue = this.ImageCount;
                    break;
                case OrderDetailsTextFields.WhiteBorder:
                    strValue = this.WhiteBorder;
                    break;
                case OrderDetailsTextFields.OrderSource:
                    // nothing implemented here
                    break;
            }
            return strValue;
        }

        public string GetLabel(OrderDetailsTextFields field)
        {
            // Returns text-string keys rather than display text; a field with no case yields " ".
            string strValue = " ";
            switch (field)
            {
                case OrderDetailsTextFields.ClearCaption:
                    strValue = "FormOrderSettings.lblFrontPrintShort";
                    break;
                case OrderDetailsTextFields.Email:
                    strValue = "FormEnterOrder.lblEmail";
                    break;
                case OrderDetailsTextFields.EstimatedCompletionTime:
                    // Uses the same IsOrderComplete test as GetData, so the label and the value
                    // always describe the same time.
                    if (this.IsOrderComplete)
                    {
                        strValue = "FormOrderDetails.lblCompletionTime";
                    }
                    else
                    {
                        strValue = "FormOrderDetails.lblEstimatedCompletionTime";
                    }
                    break;
                case OrderDetailsTextFields.FirstName:
                    strValue = "FormManageOrders.lblFirstname";
                    break;
                case OrderDetailsTextFields.ImageProcessing:
                    strValue = "FormOrderSettings.lblKPT";
                    break;

                case OrderDetailsTextFields.InputSource:
                    strValue = "FormOrderDetails.lblInputSource";
                    break;
                case OrderDetailsTextFields.LastName:
                    strValue = "FormManageOrders.lblLastname";
                    break;
                case OrderDetailsTextFields.OrderID:
                    strValue = "FormEnterOrder.lblOrderNumber";
                    break;
                case OrderDetailsTextFields.OrderSource:
                    strValue = "FormOrderDetails.lblOrderSource";
                    break;
                case OrderDetailsTextFields.PhoneNumber:
                    strValue = "FormManageOrders.lblPhone";
                    break;
                case OrderDetailsTextFields.PickupTime:
                    strValue = "FormOrderDetails.lblPickupTime";
                    break;
                case OrderDetailsTextFields.PrintSurface:
                    strValue = "FormOrderDetails.lblMediaSurface";
                    break;
                case OrderDetailsTextFields.Priority:
                    strValue = "FormManageOrders.lblPriority";
                    break;
                case OrderDetailsTextFields.TotalImages:
                    strValue = "FormPreview.TotalImages";
                    break;
                case OrderDetailsTextFields.WhiteBorder:
                    strValue = "FormEnterOrder.lblWhiteBorders";
                    break;
            }
            return strValue;
        }

        // Get the number of products in the order.
        public int FinishInfoNumofProducts
        {
            get
            {
                // Always zero whatever the cart holds, and the FinishInfo methods below return "
                // ", so no finishing details are supplied.
                return 0;
            }
        }

        // Get the number of instructions per product
        public int FinishInfoNumofInstructs(int prodnum)
        {
            return 0;
        }
        public string FinishInfoProduct(int prodnum)
        {
            return " ";
        }
        public string FinishInfoProductCategory(int prodnum, int instructsnum)
        {
            return " ";
        }

        public string FinishInfoProductInstructs(int prodnum, int instructsnum)
        {
            return " ";
        }

        /// <summary>
        /// LoadOrderData, LoadFrameData, LoadProductData and LoadFinishingInstructions do nothing;
        /// only LoadCustomerData loads state.
        /// </summary>
        public void LoadOrderData()
        {

        }

        public void LoadCustomerData()
        {
            // Initialize the cart variables
            _cartattributes = _cart.GetAttributeNames();
            _customerattributes = _cart.GetCustomerAttributes();
        }

        public void LoadFrameData()
        {
  
        }

        public void LoadProductData()
        {

        }

        public void LoadFinishingInstructions()
        {

        }
        #endregion // Required interface methods 


        /* The following region contains all of the functions and properties required to
         * populate the thumbnails and get ready for the preview session (CropForm).
         */

        #region Thumbnail Generation

        public int TotalNumProducts
        {
            get
            {
                // Counts source images, not _products, so it is the valid index range 0 to Count-1
                // for LoadThumbnailData.
                return _images.Count;
            }
        }
        public void LoadThumbnailData(int index)
        {
            // The as-cast yields null for an element that is not a FileImageSource, and the next
            // lines then dereference it.
            FileImageSource fis = _images[index] as FileImageSource;

            PreviewProductImage previewproduct = new PreviewProductImage();
            // Every image starts accepted and unselected.
            previewproduct._accepted = true;
            previewproduct._selected = false;
            previewproduct._filename = fis.OriginalFileName;
            // The thumbnail is rendered from the image's "Monitor" chain at Thumbnail size.
            previewproduct._irenderable = new RenderableFrame(fis.GetChain("Monitor", ImageSize.Thumbnail, null).Xform);
            // Each image gets a fresh set of default product edits.
            previewproduct.Image = new ProductEdits();
            // Products are appended in call order, so _products[k] matches _images[k] only when
            // indexes are loaded 0, 1, 2 and so on.
            _products.Add(previewproduct);
        }

        #endregion // Thumbnail Generation

        #region PricingSupport

        /// <summary>
        /// No cancel button; save stays enabled and shows the "Common.Done" text key, because
        /// saving here only goes back.
        /// </summary>
        public override bool ShowCancelButton
        {
            get
            {
                return false;
            }
        }
        public override bool EnableSaveButton
        {
            get
            {
                return true;
            }
        }

        public override string SaveButtonText
        {
            get
            {
                return "Common.Done";
            }
        }

        /// <summary>
        /// Returning false keeps the cart item list off this screen.
        /// </summary>
        public override bool IsNet2Retail
        {
            get
            {
                // No need to show the cart items.
                return false;
            }
        }

        // Prevent pricing from being shown.
        public override void SetupPricing(bool bNet2Retail)
        {
            // bNet2Retail is ignored; prices are hidden but the calculator is still initialized
            // from the cart, and the nested try blocks log calculator failures separately from
            // other setup failures.
            try
            {
                // No prices on this screen
                _bShowPrices = false;
                try
                {
                    ShoppingCartOrderAccessor orderaccessor = new ShoppingCartOrderAccessor();
                    orderaccessor.InitFromOrder(_cart);
                    // The cart is wrapped in a ShoppingCartOrderAccessor first, since the
                    // calculator is initialized from the accessor rather than from the cart
                    // itself.
                    _pricingcalc.InitFromOrder(orderaccessor);
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception occurred while initializing the pricing calculator. {0}",
                        e.ToString());
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while setting up pricing. {0}", e.ToString());
            }
        }
        #endregion

        public override void EnteringForm()
        {
            // The base class runs first, then this controller resets its own state.
            base.EnteringForm();

            // Clear the cache for the value of these fields, in case a new order was
            // started.
            _whiteborder = " ";
            _clearcaption = " ";
            _mediasurface = " ";

            // zero out the products summary and image list
            _products = new List<PreviewProductImage>();
            _prodsum = new FormPreviewBase2.OrderSummaryEntry[0];

            // Shopping cart will have the selections made to the cart.
            if (this.State.Contains("scOrderDetailsShoppingCart"))
            {
                object o = this.State["scOrderDetailsShoppingCart"];
                _cart = o as ShoppingCart;
            }
            else
            {
                // Returning here also skips reading the images, so _images keeps whatever it held
                // before.
                _log.LogErr("Castrophic error: No shopping cart in the State! ");
                return;
            }

            // Array containing the FileImageSources
            if (this.State.Contains("arylstImageSources"))
            {
                object o = this.State["arylstImageSources"];
                _images = o as ArrayList;
            }
            else
            {
                _log.LogErr("Castrophic error: No images in the State! ");
                return;
            }

            // Reached whether or not the casts succeeded; both objects have been read from State
            // at this point.
            return;
        }

        /****************************
         * 
         * Overrides of the FormPreview2 base class.
         * 
         * ***************************/

        // Form title showing the order number.
        public override string FormTitle
        {
            get
            {
                // The order number is substituted into the "FormPreview.OrderNumber" text; before
                // LoadCustomerData it is "".
                return MediaSupport.Instance.GetTextStringSubst("FormPreview.OrderNumber", new string[] { this.OrderID });
            }
        }

        // Handler of the save button.
        public override void SaveClicked()
        {
            // The base handler runs before navigating to "previous".
            base.SaveClicked();
            // Nothing needed here except for returning to the previous screen.
            this.Navigate("previous");
        }

        private string GetCartValue(string cartkey)
        {
            // Three outcomes: "" when the name lists are not loaded yet, " " when the key is in
            // neither list, or the attribute value's ToString.
            string strReturn = " ";
            try
            {
                if (_cartattributes == null)
                {
                    return "";
                }

                // search the order attributes first
                for (int i = 0; i < _cartattributes.Length; i++)
                {
                    if (_cartattributes[i] == cartkey)
                    {
                        strReturn = this._cart.GetAttribute(cartkey).ToString();
                    }
                }

                for (int i = 0; i < _customerattributes.Length; i++)
                {
                    if (_customerattributes[i] == cartkey)
                    {
                        strReturn = this._cart.GetCustomerAttribute(cartkey).ToString();
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("An error occurred while getting the value of the attribute \"{0}\"" +
                    " from the shopping cart. {1}", cartkey, e.ToString());
            }
            return strReturn;
        }

        #region Property Accessors

        // These properties get the values stored in the shopping cart after the order was
        // made.

        private string FirstName
        {
            get
            {
                return GetCartValue(_ORDER_ATTR_FIRST_NAME);
            }
        }

        private string LastName
        {
            get
            {
                return GetCartValue(_ORDER_ATTR_LAST_NAME);
            }
        }

        private string PhoneNum
        {
            get
            {
                return GetCartValue(_ORDER_ATTR_PHONE_NUMBER);
            }
        }

        private string Email
        {
            get
            {
                return GetCartValue(_ORDER_ATTR_EMAIL);
            }
        }

        private string OrderID
        {
            get
            {
                return GetCartValue(_ORDER_ATTR_ORDER_NUMBER);
            }
        }


        private string Priority
        {
            get
            {
                // Any parse failure, such as "" before LoadCustomerData or the " " for a missing
                // key, is swallowed and leaves priority 0 for the helper to turn into text.
                int iPriority = 0;
                PickupOptionsHelper helper = new PickupOptionsHelper();
                try
                {
                    iPriority = System.Int32.Parse(GetCartValue(_ORDER_ATTR_PRIORITY));
                }
                catch (Exception) { }
                return helper.GetPriorityString(iPriority);
            }
        }

        private string ImageCount
        {
            get
            {
                return this._products.Count.ToString();
            }
        }

        private string ImageProcessing
        {
            get
            {
                // For example a stored value V gives the key "FormOrderSettings.V"; a missing
                // attribute gives "FormOrderSettings. " with the trailing space.
                string value = GetCartValue(_ORDER_ATTR_KPT_PROCESSING);
                return MediaSupport.Instance.GetTextString(
                    string.Format("FormOrderSettings.{0}", value));
            }
        }

        private string InputSource
        {
            get
            {
                try
                {
                    // Each known code maps to "FormMakeover.Source." plus the same code; any other
                    // value, including "" and " ", falls to the InputSourceNone text.
                    switch (GetCartValue(_ORDER_ATTR_INPUT_SOURCE))
                    {

                        case "InputSourceNone":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNone");
                        case "InputSourceFilm":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");
                        case "InputSourceDigital":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceDigital");
                        case "InputSourceArchive":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceArchive");
                        case "InputSourceNetwork":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNetwork");
                        case "InputSourceBatchScanner":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBatchScanner");
                        case "InputSource35mm":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSource35mm");
                        case "InputSourceAPS":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceAPS");
                        case "InputSource35mmChop":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSource35mmChop");
                        case "InputSourceAPSChop":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceAPSChop");
                        case "InputSourceInternet":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceInternet");
                        case "InputSourceInternet2":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceInternet2");
                        case "InputSourceGallery":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceGallery");
                        case "InputSourceBrilanix":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBrilanix");
                        case "InputSourceAA":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceAA");
                        case "InputSourceBB":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBB");
                        case "InputSourceCC":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceCC");
                        case "InputSourceDigitalProject":
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceDigitalProject");
                        default:
                            return MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNone");
                    }
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        private string WhiteBorder
        {
            get
            {
                // Computed once per entry: On if any cart product has hasBorder true, otherwise
                // Off; a cart with zero products gives Off.
                if (_whiteborder == " ")
                {
                    try
                    {
                        // Default is no border
                        _whiteborder = MediaSupport.Instance.GetTextString("FormOrderSettings.lblOff");

                        // We loop through until we find it.
                        for (int i = 0; i < _cart.NumberOfProducts; i++)
                        {
                            if ((bool)_cart[i].GetAttribute(_PROD_ATTR_WHITEBORDER))
                            {
                                _whiteborder = MediaSupport.Instance.GetTextString(
                                    "FormOrderSettings.lblOn");
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _whiteborder = " ";
                    }
                }
                return _whiteborder;
            }
        }

        private string PrintSurface
        {
            get
            {
                // Computed once per entry: the glossy text unless some product's mediasurface
                // equals MediaFinishSatin as an int, in which case the satin text.
                if (_mediasurface == " ")
                {
                    try
                    {

                        // default is glossy
                        _mediasurface = MediaSupport.Instance.GetTextString(
                            "FormEnterOrder.lblGlossyFinish");
                        for (int i = 0; i < _cart.NumberOfProducts; i++)
                        {
                            if ((int)MediaFinishes.MediaFinishSatin == (int)
                                _cart[i].GetAttribute(_PROD_ATTR_MEDIA_SURFACE))
                            {
                                _mediasurface = MediaSupport.Instance.GetTextString(
                                    "FormEnterOrder.lblSatinFinish");
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return _mediasurface;
                    }
                }
                return _mediasurface;
            }
        }

        // Clear captioning
        private string ClearCaption
        {
            get
            {

                if (_clearcaption == " ")
                {
                    try
                    {
                        // Bit 0 of the flags attribute decides the value: "5" gives 5 & 1 = 1 and
                        // On, "4" gives 0 and Off.
                        int flags = System.Int32.Parse(GetCartValue(_ORDER_ATTR_FLAGS));
                        if ((flags & 1) != 0)
                        {
                            _clearcaption = MediaSupport.Instance.GetTextString(
                                "FormOrderSettings.lblOn");
                        }
                        else
                        {
                            _clearcaption = MediaSupport.Instance.GetTextString(
                                "FormOrderSettings.lblOff");
                        }
                    }
                    catch (Exception)
                    {
                        _clearcaption = " ";
                    }
                }
                return _clearcaption;
            }
        }


        private string PickupTime
        {
            get
            {
                // A one-space placeholder, which GetData's length check treats as no value.
                return " ";
            }
        }

        // We have no way to know the order is complete.
        public override bool IsOrderComplete
        {
            get
            {
                // Fixed at false, so GetData and GetLabel always take the estimated-time branches.
                return false;
            }
        }
        private string EstimatedTime
        {
            get
            {
                // Both time placeholders are " " and never pass GetData's length test, so no date
                // is parsed.
                return " ";
            }
        }
        private string CompletionTime
        {
            get
            {
                return " ";
            }
        }
        #endregion // Property accessors

    } // FormOrderDetailsNetworkController class (the one that makes this form work)
} // namespace Velneto.DPS.Preview2
