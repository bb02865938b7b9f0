/*
 * Collects the details of one ID or passport photo order and turns them into a shopping cart
 * attached to an order business object. The order can be a simple passport product order or a
 * biometric ID order. On entry, EnteringForm resets the product selection and picks an order
 * number and a service level. The view then reads and sets the country, product, ID type, age and
 * service-level selections through the properties. On continue, CreateShoppingCart builds the cart
 * and stores it in the task state, and in DPS mode it starts the order on the flow controller. The
 * country, product and biometric selections are static, so they carry over from one controller
 * instance to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SOA.Common;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BiometricIDImage;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.Win32;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.DPS.ManageOrders;
using CyteRa;

namespace Velneto.DPS.SimplePassports
{    
    /// <summary>
    /// Acts as the view's controller: the form reads the lists and flags through the properties and
    /// reports user choices back through the setters and button methods.
    /// </summary>
    public class FormSimplePassportEnterOrderController : FormDPSBaseController, FormSimplePassportEnterOrder.IController
    {
        /// <summary>
        /// Attribute names written onto the cart or the order row in CreateShoppingCart and read
        /// there by name.
        /// </summary>
        const string _orderAttribOrderNumber = "ordernumber";
        const string _orderAttribFlags = "flags";
        const string _orderAttribRedEye = "autoredeye";
        const string _orderAttribPriority = "prioritylevel";
        const string _orderAttribKptProcessing = "ImageProcessing";
        const string _orderAttribInputSource = "InputSource";
        const string _orderAttribOriginator = "originatingclient";
        const string _orderAttribCustomerId = "customerid";
        const string _orderAttribExtOrderNum = "ExternalOrderNumber";
        /// <summary>
        /// Customer attribute names used with SetCustomerAttribute when the cart is built.
        /// </summary>
        const string _custAttribFirstname = "firstName";
        const string _custAttribLastname = "lastName";
        const string _custAttribEmail = "email";
        const string _custAttribPhone = "phone1";

        /// <summary>
        /// Config section and value names that StartOrderOnFlow reads to find the recipe; the
        /// recipe path is used when no value is configured.
        /// </summary>
        const string _CFG_RECIPE_KEY = @"EnterOrder\Recipes";
        const string _CFG_RECIPE_NO_PREVIEW = @"WithoutPreview";

        private LoggingHelper _logger; 

        /// <summary>
        /// Keyed by country code, which GetBiometricCountryCode returns and the other members index
        /// with _strCurrentCountryCode. Each list holds the document types of that country, and
        /// several members read only element 0 for the country's name or code.
        /// </summary>
        private Dictionary<string, List<BiometricIDDocumentType>> _biometricIDDocTypes = null;

        /// <summary>
        /// Static, so the supported levels and the chosen position are shared by all instances. The
        /// index is a position in _lstServiceLevels, not a level value, and -1 means no service
        /// level attribute is added to a biometric item.
        /// </summary>
        private static List<int> _lstServiceLevels = null;
        private static int _nServiceLevelIndex = -1;

        /// <summary>
        /// Static, so the selected country and passport product survive into the next order.
        /// EnteringForm re-applies them with quantity 1 instead of choosing afresh.
        /// </summary>
        static string _Country;
        static string _CountryProduct;
        static string _strCurrentCountryCode = "";
        static string _strCurrentIDType = "";
        static string _strCurrentAge = "";

        /// <summary>
        /// Static counter: each biometric cart in the process takes the current value and
        /// increments it, so the first cart gets 1 and the next gets 2.
        /// </summary>
        static int _nMultipageGroupNumber = 1; // biometric multi-page group number

        /// <summary>
        /// Set in EnteringForm; holds -1 when the configured default is not one of the supported
        /// levels.
        /// </summary>
        private int _nDefaultServiceLevel = -1;

        public FormSimplePassportEnterOrderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSimplePassportEnterOrderController");

            // Get available document types if using BiometricID image processing
            if (BiometricIDEnabled && (null == _biometricIDDocTypes))
            {
                // The document type names are loaded in the current UI language, so the localized
                // names compared in the lookups below match what the view shows.
                string strTranslatableLCN = LanguageHelper.ConvertToTranslatableLCN(Languages.CurrentCultureCode, true);
                _biometricIDDocTypes = BiometricIDImageConfigHelper.GetAvailableDocumentTypes(strTranslatableLCN);
            }

            // The configured defaults are read only when no country code is held yet. Otherwise
            // _defaultIDType and _defaultAge keep their empty initial values in this instance, and
            // the BiometricIDType and BiometricAge getters fall back to those values.
            if (null == _strCurrentCountryCode || _strCurrentCountryCode.Length <= 0)
            {
                _defaultCountry = IDPhotoHelper.Instance.DefaultCountry;
                _defaultIDType  = IDPhotoHelper.Instance.DefaultIDType;
                _defaultAge     = IDPhotoHelper.Instance.DefaultAge;

                _strCurrentCountryCode = _defaultCountry;
            }
        }

        #region form events and buttons

        /// <summary>
        /// Called when the form is shown. It prepares a fresh order and writes the state keys that
        /// the later screens of the task read.
        /// </summary>
        public virtual void EnteringForm()
        {
            try
            {
                // Can be empty when there is no print tower and auto numbering is off;
                // EnableContinueBtn then stays false until the user types a number.
                OrderNumber     = GetOrderNumber();
                FirstName       = "";
                LastName        = "";
                Email           = "";
                PhoneNumber     = "";
                UseBOOrderID    = false;

                ProductSetupHelper.Instance.ResetForNewOrder();
                // Clears the service level choice before the default is worked out again below.
                _nServiceLevelIndex = -1;

                if (!BiometricIDEnabled)
                {
                    // The first enabled country and its first product are chosen only when no
                    // country is held. Both lists must be non-empty and their first entries
                    // non-empty, or nothing is selected.
                    if (null == _Country || _Country.Length <= 0)
                    {
                        List<string> enabledCountries = IDPhotoHelper.Instance.GetEnabledCountries(true);
                        if (null != enabledCountries && enabledCountries.Count > 0 && !string.IsNullOrEmpty(enabledCountries[0]))
                        {
                            List<string> listOfProducts = IDPhotoHelper.Instance.GetProducts(enabledCountries[0]);
                            if (listOfProducts != null && listOfProducts.Count > 0 && !string.IsNullOrEmpty(listOfProducts[0]))
                            {
                                _Country = enabledCountries[0];
                                _CountryProduct = listOfProducts[0];
                                ProductSetupHelper.Instance.SetProductQuantity(_CountryProduct, 1);
                            }
                        }
                    }// if (null == _Country || _Country.Length <= 0)
                    else
                    {
                        ProductSetupHelper.Instance.SetProductQuantity(_CountryProduct, 1);
                    }
                } // if (!BiometricIDEnabled)

                // Example: supported levels {10, 20, 30} with default 20 give index 1. With
                // default 25, the default becomes -1 and the index stays -1 unless the list itself
                // holds -1.
                if (!MultiheadHelper.IsDPS)
                {
                    // We want to set the Service level value to be used for the Biometric ID order
                    GetSupportedServiceLevels();
                    _nDefaultServiceLevel = ManualBiometricIDHelper.Instance.DefaultServiceLevel;
                    if (!_lstServiceLevels.Contains(_nDefaultServiceLevel))
                    {
                        _nDefaultServiceLevel = -1;
                    }
                    if (_lstServiceLevels.Contains(_nDefaultServiceLevel))
                    {
                        _nServiceLevelIndex = _lstServiceLevels.IndexOf(_nDefaultServiceLevel);
                    }
                }

                // bypass checks and unnecessary screens
                base.State["FormCopyright.Bypass"]       = "true";
                base.State["FormLimitOfLiability.Bypass"]= "true";
                base.State["FormDataPrivacy.Bypass"]     = "true";
                base.State["UseDPOFDialog.bypass"]       = "true";
                base.State["media-type"]                 = "thermal,inkjet,laser";
                base.State["application-name"]           = "BiometricIdPhotoApp"; 
                base.State["input-device-filter"]        = "DigitalSet,WirelessSet,PrintScannerSet,DocScannerSet";

                base.State["show-resolution-warning"]    = false;
                base.State["application-mode"]           = "batch";

                base.State["default-product"]            = "4x6"; 
            }
            catch (Exception e)
            {
                _logger.LogErr("Init(): Error: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns true only when both arguments equal the static current selection. The view uses
        /// this to mark which country and product is selected.
        /// </summary>
        public bool GetIsPassportChecked(string country, string product)
        {
            bool bChecked = false;

            if (product.Equals(_CountryProduct) && country.Equals(_Country))
                bChecked = true;

            return bChecked;
        }

        /// <summary>
        /// Zeroes every passport-category product first, then gives the chosen one quantity 1, so
        /// the selection works like a radio choice. Failures are logged, and the static selection
        /// may then be partly updated.
        /// </summary>
        public void SetIsPassportChecked(string country, string product)
        {
            try
            {
                List<string> passportProducts = ProductSetupHelper.Instance.GetProductsAvailableByCategory(ProductSetupHelper.CAT_Passport);
                foreach (string p in passportProducts)
                {
                    ProductSetupHelper.Instance.SetProductQuantity2(p, 0);
                }
                _CountryProduct = product;
                _Country = country;
                ProductSetupHelper.Instance.SetProductQuantity(_CountryProduct, 1);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred while setting the selected passport product: country = {0}, product = {1}. {2}", country, product, e.ToString());
            }
        }

        /// <summary>
        /// The return value of CreateShoppingCart is not checked, so navigation continues even when
        /// cart creation or the flow start fails.
        /// </summary>
        public void ContinueBtnClicked()
        {
            CreateShoppingCart();
            this.Navigate("continue");
        }
        /// <summary>
        /// Clears the product quantities so the next order does not inherit them, then ends the
        /// task.
        /// </summary>
        public void CancelBtnClicked()
        {
            ProductSetupHelper.Instance.ResetForNewOrder();
            
            EndTask(TaskEndOptions.EndTask);
        }

        #endregion

        #region form elements (view->controller->BO->model)

        /// <summary>
        /// These pass straight through to IDPhotoHelper. The country text is a text key that the
        /// view translates.
        /// </summary>
        public List<string> PassportCountries
        {
            get
            {
                return IDPhotoHelper.Instance.GetEnabledCountries(true);
            }
        }

        public string GetPassportCountryTextKey(string country)
        {
            return IDPhotoHelper.Instance.GetCountryText(country);
        }

        public List<string> GetPassportCountryProducts(string country)
        {
            return IDPhotoHelper.Instance.GetProducts(country);
        }

        public string OrderNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }

        public bool UseBOOrderID { get; set; }

        /// <summary>
        /// In biometric mode no product needs to be ordered, because the cart gets a biometric item
        /// instead.
        /// </summary>
        public bool EnableContinueBtn
        {
            get
            {
                // Note no validation on FirstName,Lastname,Phonenumber,Email,or UseBOOrderId

                // Require an order number, and a passport product or biometric product
                return (OrderNumber != null &&
                        OrderNumber.Length > 0 &&
                        (BiometricIDEnabled || ProductSetupHelper.Instance.AnyProductOrdered())
                        );
            }
        }

        /// <summary>
        /// Returns false and sets strMsg on failure. Format errors give a text key, while a range
        /// error gives already formatted text with the minimum and maximum filled in. For example,
        /// with a range of 1 to 9999, "12345" fails the range check, and "AB-12" fails in
        /// alphanumeric mode at '-'. An empty string passes in alphanumeric mode but fails
        /// conversion in numeric mode.
        /// </summary>
        public bool ValidateOrderNumber(string strOrderNumber, ref string strMsg)
        {
            bool bOK = true;
            try
            {
                EnterOrderConfigHelper cfg = new EnterOrderConfigHelper();

                if (cfg.NumericOrderNumber)
                {
                    int nValue = 0;
                    try
                    {
                        // Convert.ToInt32 throws on non-numeric or overflowing text; for a null
                        // string it returns 0, which then goes through the range check.
                        nValue = Convert.ToInt32(strOrderNumber);
                    }
                    catch (Exception)
                    {
                        bOK = false;
                        strMsg = "FormEnterOrder.msgInvalidOrderNumber";
                    }

                    if (bOK)
                    {
                        if (nValue < cfg.MinOrderNumber ||
                            nValue > cfg.MaxOrderNumber)
                        {
                            bOK = false;
                            strMsg = String.Format(MediaSupport.Instance.GetTextString("FormEnterOrder.msgNumberOutOfRange"), cfg.MinOrderNumber, cfg.MaxOrderNumber);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < strOrderNumber.Length; i++)
                    {
                        if (!Char.IsLetterOrDigit(strOrderNumber, i))
                        {
                            bOK = false;
                            strMsg = "FormEnterOrder.msgInvalidAlphaOrderNumber";
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure, such as a null string in alphanumeric mode, is reported as an
                // invalid order number.
                _logger.LogErr("Exception occurrec while validating the order number {0}. {1}", strOrderNumber, e.ToString());
                bOK = false;
                strMsg = "FormEnterOrder.msgInvalidOrderNumber";
            }
            return bOK;
        }

        /// <summary>
        /// Stored on the shared IDPhotoHelper instance, so setting it affects every reader of that
        /// helper, not just this controller.
        /// </summary>
        public bool BiometricIDEnabled
        {
            get { return IDPhotoHelper.Instance.BiometricIDEnabled; }
            set { IDPhotoHelper.Instance.BiometricIDEnabled = value; }
        }
        private string _defaultCountry = "";
        private string _defaultIDType = "";
        private string _defaultAge = "";

        /// <summary>
        /// An empty or null selection falls back to this instance's default ID type.
        /// </summary>
        public string BiometricIDType
        {
            get
            {
                if (null == _strCurrentIDType || _strCurrentIDType.Length <= 0)
                {
                    _strCurrentIDType = _defaultIDType;
                }
                return _strCurrentIDType;
            }
            set { _strCurrentIDType = value; }
        }

        /// <summary>
        /// Same fallback rule as BiometricIDType, using the default age.
        /// </summary>
        public string BiometricAge 
        {
            get
            {
                if (null == _strCurrentAge || _strCurrentAge.Length <= 0)
                {
                    _strCurrentAge = _defaultAge;
                }
                return _strCurrentAge;
            }
            set { _strCurrentAge = value; }
        }

        /// <summary>
        /// The getter returns the localized name of the first document type for the current code.
        /// The setter turns a localized name back into a code, giving "US" when no entry matches.
        /// </summary>
        public string BiometricCountry
        {
            get
            {
                if (null == _biometricIDDocTypes)
                    return null;
                return _biometricIDDocTypes[_strCurrentCountryCode].FirstOrDefault().LocalizedCountryName;
            }
            set { _strCurrentCountryCode = GetBiometricCountryCode(value); }
        }
        /// <summary>
        /// Maps translated country name to the display photo size of that country's first document
        /// type. If two codes translate to the same name, the first one wins. Entries are added in
        /// name order so the view can list them sorted. Returns null when no document types were
        /// loaded.
        /// </summary>
        public Dictionary<string, string> BiometricCountries
        {
            get
            {
                Dictionary<string, string> BiometricPhotoSizes = new Dictionary<string, string>();
                Dictionary<string, string> BiometricSortedPhotoSized = new Dictionary<string, string>();

                try
                {
                    if (null == _biometricIDDocTypes)
                        return null;

                    foreach (KeyValuePair<string, List<BiometricIDDocumentType>> kvp in _biometricIDDocTypes)
                    {
                        string strCountryCode = kvp.Value[0].CountryCode;

                        string strCountryName = IDPhotoHelper.Instance.GetCountryText(IDPhotoHelper.Instance.GetCountryNameFromCountryCode(strCountryCode));

                        string strTranslatedText = MediaSupport.Instance.GetTextString(strCountryName);                        
                        
                        if (!BiometricPhotoSizes.ContainsKey(strTranslatedText))
                        {
                            BiometricPhotoSizes.Add(strTranslatedText, kvp.Value[0].DisplayPhotoSize);
                        }
                    }

                    List<string> list = new List<string>(BiometricPhotoSizes.Keys);
                    list.Sort();

                    foreach (string s in list)
                    {
                        BiometricSortedPhotoSized.Add(s, BiometricPhotoSizes[s]);
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception occurred while getting the list of biometric passport countries. {0}", e.ToString());
                    BiometricPhotoSizes = null;
                }

                return BiometricSortedPhotoSized;
            }
        }
        public List<string> BiometricIDTypes
        {
            get
            {
                List<string> strDocTypes = new List<string>();
                try
                {
                    if (null == _biometricIDDocTypes)
                        return null;

                    // Lists the localized names of every document type for the current country;
                    // null on failure or when nothing was loaded.
                    foreach (BiometricIDDocumentType dt in _biometricIDDocTypes[_strCurrentCountryCode])
                    {
                        strDocTypes.Add(dt.LocalizedDocumentName);
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception occurred while getting the list of biometric ID document types. {0}", e.ToString());
                    strDocTypes = null;
                }
                return strDocTypes;
            }
        }
        public List<string> BiometricAges
        {
            get
            {
                List<string> strAges = new List<string>();
                try
                {
                    if (null == _biometricIDDocTypes)
                        return null;

                    // Every document type whose localized name equals the current ID type
                    // contributes its age brackets, in list order.
                    foreach (BiometricIDDocumentType dt in _biometricIDDocTypes[_strCurrentCountryCode])
                    {
                        if (dt.LocalizedDocumentName.Equals(BiometricIDType))
                        {
                            strAges.AddRange(dt.AgeBrackets);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception occurred while getting the list of biometric age ranges. {0}", e.ToString());
                    strAges = null;
                }
                return strAges;
            }
        }

        public int BiometricSelectedServiceLevelIndex
        {
            get
            {
                return _nServiceLevelIndex;
            }
            // Values below the list count are accepted, including -1 to clear the choice; larger
            // values are ignored.
            set
            {
                if (value < _lstServiceLevels.Count)
                {
                    _nServiceLevelIndex = value;
                }
            }
        }
        /// <summary>
        /// Converted in list order, so position i in the returned strings matches index i used by
        /// BiometricSelectedServiceLevelIndex.
        /// </summary>
        public List<string> BiometricAvailableServiceLevels
        {
            get
            {
                if (null == _lstServiceLevels)
                {
                    return null;
                }
                else
                {
                    List<string> slStrings = new List<string>();
                    foreach (int i in _lstServiceLevels)
                    {
                        slStrings.Add(ManualBiometricIDHelper.Instance.KPKServiceLevelToString(i));
                    }
                    return slStrings;
                }
            }
        }

        public int BiometricDefaultServiceLevel
        {
            get
            {
                return _nDefaultServiceLevel;
            }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// A print tower number takes priority. Otherwise, with auto numbering, the stored next
        /// number is returned and advanced with wrap-around, and the settings are saved. Example:
        /// min 100, max 102 and next 102 return "102" and store 100. A stored next of 500 is out of
        /// range, so it returns "100" and stores 101. If neither source applies, or an error
        /// occurs, it returns "".
        /// </summary>
        private string GetOrderNumber()
        {
            string strNumber = "";

            try
            {
                PrintTowerOrderNumberHelper pthelper = new PrintTowerOrderNumberHelper();
                if (pthelper.PrintTowerPresent)
                {
                    return pthelper.NextOrderNumber;
                }

                // get the configured auto order number value
                EnterOrderConfigHelper entercfg = new EnterOrderConfigHelper();
                if (entercfg.AutoOrderNumber)
                {
                    if (entercfg.NextOrderNumber > entercfg.MaxOrderNumber ||
                        entercfg.NextOrderNumber < entercfg.MinOrderNumber)
                    {
                        strNumber = entercfg.MinOrderNumber.ToString();
                        entercfg.NextOrderNumber = entercfg.MinOrderNumber + 1;       // set to next number
                    }
                    else
                    {
                        strNumber = entercfg.NextOrderNumber.ToString();
                        if ((entercfg.NextOrderNumber + 1) > entercfg.MaxOrderNumber)
                            entercfg.NextOrderNumber = entercfg.MinOrderNumber;
                        else
                            entercfg.NextOrderNumber = entercfg.NextOrderNumber + 1;
                    }
                    entercfg.SaveAllSettings();
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("An error occurred while getting the next order number. {0}", e.ToString());
                strNumber = "";
            }
            return strNumber;
        }

        /// <summary>
        /// Builds the cart and the order business object, puts both in the task state, and fills
        /// the order, customer and item attributes. Products are added in standard mode, and one
        /// biometric item is added in biometric mode. Returns true only in DPS mode when the flow
        /// start succeeds; every other path, including a cart built without error outside DPS mode,
        /// returns false.
        /// </summary>
        private bool CreateShoppingCart()
        {
            try
            {
                //--------------------------------------------------------------
                ShoppingCart cart = new ShoppingCart();
                EnterOrderConfigHelper cfg = new EnterOrderConfigHelper(); // to get the KPK client ID "ClientId=DPSOE"
                // never have a local presets file as in EO, this flags KPK to use its presets file. we have everything we need.

                IBusinessObj boOrder = null;
                // The business object factory works on the database of this head's slot.
                IBOFactory boFact = new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.SlotNumber));
                // DPS mode creates a new order object. Otherwise the order already held by the
                // task session's "order-accessor" is loaded by its id.
                if (MultiheadHelper.IsDPS ) // was "MultiHead"
                {
                    object obj;
                    boOrder = boFact.CreateBO("Order", out obj);
                }
                else // not a simple passport order
                {
                    Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession(base.State.TaskId);
                    IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");
                    int orderId = (int)orderAccessor.Order.Id;
                    boOrder = (IBusinessObj)boFact.GetBO("order", orderId);
                }

                // The key carries the order id, for example "scOrderEntryShoppingCart_1234" for
                // order 1234, so carts of different orders do not collide in the state.
                string keyCartOrderEntry = "scOrderEntryShoppingCart_" + ((int)boOrder.Id).ToString();
                State[keyCartOrderEntry] = cart;  // store the cart in the state, this is the way using dpsbase to keep things

                State["objBoOrder"] = boOrder;  // order object, this is moved to state so other places can find it without first finding the cart.

                //----------------------------------------------------------------
                // use the real Order id. DPS 074
                 
                if (UseBOOrderID)
                {
                    // With UseBOOrderID, the cart's order number comes from the business object's
                    // id in abbreviated form instead of the number typed on the form.
                    string strOrderId = PrintReleaseHelper.AbbreviateOrderId(boOrder.Id.ToString());
                    cart.SetAttribute(_orderAttribOrderNumber, strOrderId);  //  typically from an id in the cust attributes
                }
                else
                    cart.SetAttribute(_orderAttribOrderNumber, OrderNumber);  //  typically from an id in the cust attributes

                cart.SetAttribute(_orderAttribOriginator, cfg.GetOriginatingClientID(EnterOrderConfigHelper.CLIENTID_PASSPORT));      
                cart.SetAttribute(_orderAttribKptProcessing, (BiometricIDEnabled) ? ImageProcessing.BIOMETRIC : ImageProcessing.NONE);

                //---------------------------------------------------------------------
                // 3. No Back print for now, other than the Back Print config
                int nFlags = 0;
                if (BackPrintSetupHelper.BackPrintEnabled)
                    nFlags += 4;
                else
                    nFlags += 8;

                cart.SetAttribute(_orderAttribFlags, nFlags);  
 
                cart.SetAttribute(_orderAttribInputSource, InputSource.IDPHOTO);
                cart.SetCustomerAttribute(_custAttribFirstname, FirstName);
                cart.SetCustomerAttribute(_custAttribLastname , LastName );
                cart.SetCustomerAttribute(_custAttribPhone,     PhoneNumber);
                cart.SetCustomerAttribute(_custAttribEmail,     Email);
                cart.SetCustomerAttribute("country", _Country);

                State[_orderAttribInputSource] = InputSource.IDPHOTO.ToString(); // used in some binding expressions  

                //-------------------------------------------------------------------
                if (!BiometricIDEnabled)
                {
                    // Standard mode adds one cart product per ordered product, with its quantity
                    // as the number of copies. Each product is prepared by ProductSetupHelper
                    // before it is added.
                    foreach (string strProduct in ProductSetupHelper.Instance.OrderedProducts)
                    {
                        ProductInfo pInfo = new ProductInfo(strProduct);
                        pInfo.NumberOfCopies = ProductSetupHelper.Instance.GetProductQuantity(strProduct);
                        pInfo.SetAttribute("creatorid", EnterOrderConfigHelper.DPS_ORDERENTRY);
                        pInfo.SetAttribute("mediasurface", MediaSurface.GLOSSY); 

                        ProductSetupHelper.Instance.SetupProduct(pInfo);

                        cart.AddProduct(pInfo);
                    }
                }
                else
                {
                    // Need to add a biometric ID image here
                    IBiometricIDImage bioImageInput = BiometricIDImageConfigHelper.CreateBiometricIDImage();
                    // The same object serves as the biometric image, for country, document type
                    // and age, and as the cart item, for copies and attributes.
                    IShoppingCartItem bioImage = (IShoppingCartItem)bioImageInput; // the biometric ID image is the cart's product (as in ShoppingCartHelper)
                    bioImageInput.CountryCode = _strCurrentCountryCode;
                    bioImageInput.DocumentType = GetSelectedIDType();

                    bioImageInput.AgeBracketIndex = GetSelectedAgeIndex();

                    bioImage.ProductDestinationTag = BiometricIDImageConfigHelper.ProductDestination;
                    bioImage.NumberOfCopies = 1;

                    bioImage.SetAttribute("creatorid", EnterOrderConfigHelper.DPS_ORDERENTRY);
                    bioImage.SetAttribute("mediasurface", MediaSurface.GLOSSY);

                    // The post-increment means this cart gets the current counter value and the
                    // next biometric cart gets one more.
                    bioImage.MultiPageGroupNumber = _nMultipageGroupNumber++; // give a group number to each image

                    // The attribute holds the level value at the chosen position, not the position
                    // itself.
                    if (_nServiceLevelIndex > -1)
                    {
                        bioImage.SetAttribute("servicelevel", _lstServiceLevels[_nServiceLevelIndex]);
                    }

                    cart.AddItem(bioImage);
                }

                //-------------------------------------------------------------------
                IRow rowOrder = (IRow)boOrder;

                rowOrder["previewrequired"] = false;    // passport orders always do not require a preview

                // set a default priority
                PickupOptionsHelper pickupHelper = new PickupOptionsHelper();
                // The priority is chosen by name and its value is read back from the helper before
                // it is stored on the order.
                pickupHelper.SelectedPriorityName = (DPSPriority.NORMALPLUS).ToString();        
                rowOrder[_orderAttribPriority]    = pickupHelper.SelectedPriority;	
 
                //--------------------------------------------------------------------
                _logger.LogInfo("CreateShoppingCart created cart. Order number: {0} Order ID: {1}", OrderNumber, ((int)boOrder.Id).ToString());            

                // start the order on selected Flow
                if (MultiheadHelper.IsDPS)
                {
                    try
                    {
                        if (StartOrderOnFlow((int)boOrder.Id))
                        {
                            return true; // flow start successful, done here
                        }
                        else
                        {
                            _logger.LogErr("CreateShoppingCart failed to start order, order ID {0}.", ((int)boOrder.Id).ToString());            
                        }
                    }
                    catch
                    {
                        _logger.LogErr("CreateShoppingCart caught an error starting order, order ID {0}.", ((int)boOrder.Id).ToString());            
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("An error occurred while creating a shopping for the new order, order number {0}. {1}", OrderNumber, e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Reads the recipe path from config and makes it a full path. It then gets the flow
        /// controller service and asks it to start the order with that recipe. Returns true only
        /// when StartOrderWithRecipe did not throw. A missing service or any exception is logged
        /// and gives false.
        /// </summary>
        private bool StartOrderOnFlow(int orderId)
        {
            try
            {
                string strRecipeId = Cfg.GetString(_CFG_RECIPE_KEY, _CFG_RECIPE_NO_PREVIEW, @"{config}\recipe.xml");
                strRecipeId = PathAccessor.Qualify(strRecipeId);

                ICalbelorFlowController tempFlowController = null;
                try
                {
                    tempFlowController = ((CyteRa.ICalbelorFlowController)PermanentServices.GetService("Flow Controller"));
                }
                catch (Exception x)
                {
                    _logger.LogErr("GetFlowController exception occurred while initializing the flow controller component. {0}", x.ToString());
                    return false;
                }

                if (null != tempFlowController)
                {
                    try
                    {
                        // StartOrderWithRecipe(OrderID,StartOrder deliberatly,RecipeID (or path to recipe.xml)
                        tempFlowController.StartOrderWithRecipe(orderId, false, strRecipeId);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr( "StartOrderOnFlow an exception occurred when calling StartOrderWithRecipe on flow.\nOrder ID: {0}\nMessage: {1}", orderId.ToString(), e.ToString());
                        return false;
                    }

                    _logger.LogInfo("Stared order on flow for order with ID {0}", orderId.ToString());            
                    return true;
                }
                else
                {
                    _logger.LogErr(  "StartOrderOnFlow unable to get flow to start the order. orderId: {0}", orderId.ToString());                
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("An exception occurred while trying to submit an order to Flow Controller. order ID = {0}. {1}", orderId.ToString(), e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Compares against the localized name of each country's first document type and returns
        /// the matching dictionary key. It returns "US" when nothing matches, and also when the
        /// lookup throws, for example when no document types are loaded.
        /// </summary>
        public string GetBiometricCountryCode(string strCountryName)
        {
            string strCountryCode = "US";
            try
            {
                foreach (KeyValuePair<string, List<BiometricIDDocumentType>> kvp in _biometricIDDocTypes)
                {
                    if (kvp.Value[0].LocalizedCountryName.Equals(strCountryName))
                    {
                        strCountryCode = kvp.Key;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred while getting the selected country code. {0}", e.ToString());
                strCountryCode = "US";
            }
            return strCountryCode;
        }
        /// <summary>
        /// Finds the first document type whose localized name matches the current ID type and
        /// returns the position of the selected age among its brackets. Example: brackets "0-5",
        /// "6-11", "12+" with age "6-11" give 1. It returns 0 when nothing matches or no document
        /// types are loaded.
        /// </summary>
        private int GetSelectedAgeIndex()
        {
            int nAgeIndex = 0;
            if (null == _biometricIDDocTypes)
                return 0;

            foreach (BiometricIDDocumentType dt in _biometricIDDocTypes[_strCurrentCountryCode])
            {
                if (dt.LocalizedDocumentName.Equals(BiometricIDType))
                {
                    for (int i = 0; i < dt.AgeBrackets.Length; i++)
                    {
                        if (dt.AgeBrackets[i].Equals(BiometricAge))
                        {
                            nAgeIndex = i;
                            break;
                        }                            
                    }
                    break;
                }
            }
            return nAgeIndex;
        }
        /// <summary>
        /// Returns "" when no document types are loaded, and "PASSPORT" when none match the current
        /// ID type. Because the loop does not stop at a match, several matches yield the last one's
        /// DocumentType.
        /// </summary>
        private string GetSelectedIDType()
        {
            // Default: Passport doc type
            string strDocType = "PASSPORT";
            if (null == _biometricIDDocTypes)
                return "";

            foreach (BiometricIDDocumentType dt in _biometricIDDocTypes[_strCurrentCountryCode])
            {
                if (dt.LocalizedDocumentName.Equals(BiometricIDType))
                {
                    strDocType = dt.DocumentType;
                }
            }
            return strDocType;
        }

        /// <summary>
        /// Stores the helper's levels in the static list that EnteringForm and the service level
        /// properties read.
        /// </summary>
        private void GetSupportedServiceLevels()
        {
            _lstServiceLevels = ManualBiometricIDHelper.Instance.BiometricServiceLevels;
        }

        #endregion
    }
}
