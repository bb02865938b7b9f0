using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;

using LABMANAGERSERVICELib;
using EPXORDERSTATUSLib;
using CyteRa;

using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.LabMgr;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.EnterOrder
{
    /// <summary> 
    /// Film Drop Editing Controller 
    /// 
    /// This tool allows the operator to make desired modifications to a "film drop" order: namely,
    /// order type, film type, roll length, processing package type, print size, double-prints option
    /// and CD/export options. All changes are saved as a new order that is submitted to the flow 
    /// [to the destinations chosen in the options]; the original order is marked as DELETED so that 
    /// it does not have to be printed or exported.
    /// 
    /// The layout and navigation of this tool is based on the original Film Drop Converter's SettingsForm.
    /// </summary>
    partial class FormEditFilmDropOrderController : FormDPSBaseController, FormEditFilmDropOrder.IController, FormGenericOrderSettings.IController
    {       
        private List<SettingsListItem>              _settings;   /// the actual list of settings (with lists of items)

        private LoggingHelper                       _log;

        private string _firstName, _lastName, _emailAddr, _phoneNumber;
        private bool _changeWasMade;

        private Dictionary<string, Setting>          _settingsIndex;   /// all of the settings indexed by their tag (e.g. "ordertype.new")
        private Dictionary<string, SettingsListItem> _settingsGroups;  /// all of the settings groupings indexed by their prefix (e.g. "ordertype")

        private int _orderID;           /// the original order's ID number
        protected ShoppingCart _cart;                /// this will be non-null ==> user is editing an order
        private ShoppingCartHelper _shoppingcarthelper;

        //### ATTRIBUTE NAMES IN ORDER AND CART ###

        const string _ORDER_ATTR_ORDER_NUMBER     = "ordernumber";
	    const string _ORDER_ATTR_PACKAGE_NAME     = "picturepackagename";
        const string _ORDER_ATTR_PACKAGE_ID       = "picturepackageid";

	    const string _ORDER_ATTR_FIRST_NAME       = "firstName";
	    const string _ORDER_ATTR_LAST_NAME        = "lastName";
	    const string _ORDER_ATTR_EMAIL            = "email";
	    const string _ORDER_ATTR_PHONE_NUMBER     = "phone1";

	    const string _ORDER_ATTR_INPUT_SOURCE     = "InputSource";
	    const string _ORDER_ATTR_FILM_LENGTH      = "FilmDropNumberOfImages";
	    const string _ORDER_ATTR_ORDER_TYPE       = "OrderType";
	    const string _ORDER_ATTR_PRIORITY         = "prioritylevel";
	    const string _ORDER_ATTR_PICKUPTIME       = "time1";
	    const string _ORDER_ATTR_ORIGINATINGCLIENT= "originatingclient";

	    const string _ORDER_ATTR_STATUS           = "status";

	    const string _PROD_ATTR_MEDIA_SURFACE     = "mediasurface";
	    const string _PROD_ATTR_HAS_BORDER        = "hasBorder";

        //### SETTING TAGS ###

        const string _SETTING_ORDERTYPE_NEW        = "ordertype.new";
        const string _SETTING_ORDERTYPE_REPRINT    = "ordertype.reprint";
        const string _SETTING_FILMTYPE_35MM        = "filmtype.35mm";
        const string _SETTING_FILMTYPE_APS         = "filmtype.aps";
        const string _SETTING_FILMLENGTH_LOW       = "filmlength.low";
        const string _SETTING_FILMLENGTH_MEDIUM    = "filmlength.medium";
        const string _SETTING_FILMLENGTH_HIGH      = "filmlength.high";
        const string _SETTING_PROCESSINGPKG_PREMIUMPLUS = "processingpackage.premiumplus";
        const string _SETTING_PROCESSINGPKG_PREMIUM = "processingpackage.premium";
        const string _SETTING_PROCESSINGPKG_BASIC  = "processingpackage.basic";
        const string _SETTING_PRINTSIZE_4R         = "printsize.4R";
        const string _SETTING_PRINTSIZE_5R         = "printsize.5R";
        const string _SETTING_DOUBLEPRINTS_YES     = "doubleprints.yes";
        const string _SETTING_DOUBLEPRINTS_NO      = "doubleprints.no";
        const string _SETTING_CDTYPE_PICTURECD     = "cdtype.picturecd";
        const string _SETTING_CDTYPE_RETAILERCD    = "cdtype.retailercd";
        const string _SETTING_CDTYPE_NOCD          = "cdtype.nocd";

        /// modifier names added to products and charges
        const string modServiceLevelOneHour        = "ServiceLevel-1hr";
        const string modServiceLevelNextDay        = "ServiceLevel-NextDay";
        const string modProcessingBasic            = "Processing-Basic";
        const string modProcessingPremium          = "Processing-KPT Premium";
        const string modProcessingPremiumPlus      = "Processing-KPT Premium CD";
        const string modOrderTypeNew               = "ProductOrderType-New";
        const string modOrderTypeReprint           = "ProductOrderType-Reprint";
        const string modSourceFilm                 = "Source-Film";
        const string modSource35mmChop             = "Source-35mm Chop";
        const string modSourceAPSChop              = "Source-APS Chop";

        bool _hasBorder;
        string _orderNumber = "?";
        object _originalPickupTime;
        bool USE_SAME_ORDER = true;

        EPXORDERSTATUSLib._IEpxOrderStatusCollectionEvents_Event _orderStatusEvents;

        #region Navigator events

        /// <summary> Create a new Film Drop Editing Controller</summary>
        public FormEditFilmDropOrderController(Navigator navigator) : base(navigator)
        {
            _log = new LoggingHelper("FormEditFilmDropOrderController");
        }

	    public string FirstName
	    {
		    get { return _firstName; }
		    set
			    {
				    if (_firstName != value)
				    {
					    _firstName = value;
					    this.ChangeMade = true;
				    }
			    }
	    }

	    public string LastName
	    {
		    get { return _lastName; }
		    set
			    {
				    if (_lastName != value)
				    {
					    _lastName = value;
					    this.ChangeMade = true;
				    }
			    }
	    }

	    public string PhoneNumber
	    {
		    get { return _phoneNumber; }

		    set
			    {
				    if (_phoneNumber != value)
				    {
					    _phoneNumber = value;
					    this.ChangeMade = true;
				    }
			    }
	    }

	    public string EmailAddress
	    {
		    get { return _emailAddr; }
		    set
			    {
				    if (_emailAddr != value)
				    {
					    _emailAddr = value;
					    this.ChangeMade = true;
				    }
			    }
	    }

        /// <summary> Gets the title of the Film Drop Settings form  </summary>
        public string FormTitle
        {
            get 
            {
                string title = MediaSupport.Instance.GetTextStringSubst("FormEditFilmDrop.Title",new string[]{_orderNumber});
                return title;
            }
        }

        /// <summary> 
        ///   Gets the list of settings - this should only be called after EnteringForm 
        /// </summary>
        public List<SettingsListItem> SettingsList
        {
            get { return _settings; }
        }

        /// <summary> Called when the form is firse presented to the user </summary>
        /// <param name="view">Form requesting the update</param>
        public void EnteringForm(Velneto.RetailPlatform.BusinessObjects.InputSource view)
        {
            CreateSettings();
            
            bool? loaded = LoadSettingsFromOrder();

            int count=0;
            this.ChangeMade = false;

            while ( ApplyBusinessLogic() && count++ < 100 ) 
            {
            	this.ChangeMade = true;
            }

            RefreshFilmLengthLabels();
        }

        /// <summary> Called when form becomes active again after another form waas called first </summary>
        /// <param name="view">Form requesting the update</param>
        public void RenteringForm(Velneto.RetailPlatform.BusinessObjects.InputSource view)
        {
        }

        /// <summary> Called when the user jhas clicked one of the setting option controls </summary>
        /// <param name="header">Tag for the group (e.g. "ordertype" or "filmtype")</param>
        /// <param name="value">Tag for the setting itself (e.g. "ordertype.new" or "filmtype.35mm")</param>
        public void ControlClicked(string header, string value) 
        {
            MakeSettingChecked(value);
            int count=0; 

            while ( ApplyBusinessLogic() && count++ < 100 )
            {
            }

            RefreshFilmLengthLabels();
            this.ChangeMade = true;
        }

        /// <summary> Called when user clicks the "Cancel" button on the Film Drop Settings form </summary>
        public void CancelClicked()
        {
            HandlePrevious();
        }

        /// <summary> Called when user clicks the "Save" button on the Film Drop Settings form </summary> 
        public void SaveClicked()
        {
            if ( this.ChangeMade )
            {
                bool success = this.SaveAndSubmitFilmDropOrder();
                if (! success) { HandlePrevious();  }
            }
            else 
            {
                HandlePrevious();
            }
        }

        #endregion

	#region Save changes back to original order

	/// <summary>Indicates whether Film Drop Editing Tool should save changes the next time the user clicks Save </summary>
	public bool ChangeMade
	{
	    get { return _changeWasMade; }
	    set 
	    {                                                                               
	        if ( value ) _changeWasMade = true;
	        else _changeWasMade = false;
	    }
	}

        #endregion

        #region Create settings trees

        private void CreateSettings() {

            _settings = new List<SettingsListItem>();   // the actual list box
            _settingsIndex = new Dictionary<string, Setting>();   // lookup by name
            _settingsGroups = new Dictionary<string, SettingsListItem>();  // prefix to the db object

            // create subtrees
            _settings.Add (CreateOrderTypeSetting());
            _settings.Add (CreateFilmTypeSetting());
            _settings.Add (CreateFilmLengthSetting());
            _settings.Add (CreateProcessingPackageSetting());
            _settings.Add (CreatePrintSizeSetting());
            _settings.Add (CreateDoublePrintsSetting());
            _settings.Add (CreateCDTypeSetting());
        }


        private SettingsListItem CreateOrderTypeSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["ordertype"] = settings;

            settings.Header = "FormOrderSettings.lblOrderType";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("FormEditFilmDrop.NewOrder", _SETTING_ORDERTYPE_NEW, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormEditFilmDrop.Reprint", _SETTING_ORDERTYPE_REPRINT, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreateFilmTypeSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["filmtype"] = settings;

            settings.Header = "FormOrderSettings.lblFilmType";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("FormOrderSettings.35mm", _SETTING_FILMTYPE_35MM, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormOrderSettings.APS", _SETTING_FILMTYPE_APS, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreateFilmLengthSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["filmlength"] = settings;

            settings.Header = "FormOrderSettings.lblFilmLength";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("FormOrderSettings.12", _SETTING_FILMLENGTH_LOW, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormOrderSettings.24", _SETTING_FILMLENGTH_MEDIUM, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormOrderSettings.36", _SETTING_FILMLENGTH_HIGH, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreateCDTypeSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["cdtype"] = settings;

            settings.Header = "Setup.RetailerCD.TypeOfCD";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("PictureCD", _SETTING_CDTYPE_PICTURECD, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("RetailerCD", _SETTING_CDTYPE_RETAILERCD, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormEditFilmDrop.NoCD", _SETTING_CDTYPE_NOCD, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreateDoublePrintsSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["doubleprints"] = settings;

            settings.Header = "FormEditFilmDrop.DoublePrints";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("Common.Yes", _SETTING_DOUBLEPRINTS_YES, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("Common.No", _SETTING_DOUBLEPRINTS_NO, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreatePrintSizeSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["printsize"] = settings;

            settings.Header = "FormEnterOrder.lblPrintSize";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("ProductName.4R", _SETTING_PRINTSIZE_4R, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("ProductName.5R", _SETTING_PRINTSIZE_5R, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }

        private SettingsListItem CreateProcessingPackageSetting()
        {
            SettingsListItem settings = new SettingsListItem();
            _settingsGroups["processingpackage"] = settings;

            settings.Header = "FormEditFilmDrop.ProcessingPackage";
            settings.Settings = new ArrayList();

            Setting setting = new Setting("FormEnterOrder.lblPremiumPlus", _SETTING_PROCESSINGPKG_PREMIUMPLUS, true, true);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormEnterOrder.lblPremium", _SETTING_PROCESSINGPKG_PREMIUM, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            setting = new Setting("FormEnterOrder.lblBasic", _SETTING_PROCESSINGPKG_BASIC, true, false);
            _settingsIndex[setting.OtherName] = setting;
            settings.Settings.Add(setting);

            return settings;
        }


        /// <summary> Enforce logical dependencies between settings. </summary>
        /// <returns>If changes were made, the function returns true and the caller should recurse, because
        /// further changes may need to be made. Keep looping until the function returns false.</returns>
        /// <remarks>
        /// What are the hard dependencies between these settings?
        /// ((o))  "Reprint" type ==> only possible chop is 12 exposures
        /// ((o))  5R print size ==> no Premium processing (too costly)
        /// ((o))  APS film type ==> no Premium processing (APS printing currently can only use DLS downstream)
        /// ((o))  "Reprint" type ==> no double print option
        /// ((o))  Processing Package is PremiumPlus-CD => CD option may not be "Picture CD"
        /// ((o))  Processing Package is PremiumPlus-CD => Type of CD option cannot be "No CD"
        /// </remarks>
        private bool ApplyBusinessLogic()
        {
            bool change_needed = false;

            bool reprint_selected = IsSettingChecked(_SETTING_ORDERTYPE_REPRINT);
            // "Reprint" pre-selects "12 exposures" as default - can't overrule 12 when reprinting
            if ( reprint_selected )
            {
                change_needed = change_needed || MakeSettingChecked(_SETTING_FILMLENGTH_LOW);
                MakeSettingEnabled (_SETTING_FILMLENGTH_MEDIUM, false);
                MakeSettingEnabled (_SETTING_FILMLENGTH_HIGH, false);
            }
            else
            {
                MakeSettingEnabled (_SETTING_FILMLENGTH_MEDIUM, true);
                MakeSettingEnabled (_SETTING_FILMLENGTH_HIGH, true);
            }

            bool cant_premium = reprint_selected || 
                                IsSettingChecked(_SETTING_FILMTYPE_APS) || 
                                IsSettingChecked(_SETTING_PRINTSIZE_5R);
            // Premium and Premium-CD not possible in certain situations
            if ( cant_premium )
            {
                change_needed = change_needed || MakeSettingChecked(_SETTING_PROCESSINGPKG_BASIC);
                MakeSettingEnabled (_SETTING_PROCESSINGPKG_PREMIUM, false);
                MakeSettingEnabled (_SETTING_PROCESSINGPKG_PREMIUMPLUS, false);
            }
            else
            {
                MakeSettingEnabled (_SETTING_PROCESSINGPKG_PREMIUM, true);
                MakeSettingEnabled (_SETTING_PROCESSINGPKG_PREMIUMPLUS, true);
            }

            // no double prints if reprint
            if ( reprint_selected )
            {
                change_needed = change_needed || MakeSettingChecked(_SETTING_DOUBLEPRINTS_NO);
                MakeSettingEnabled (_SETTING_DOUBLEPRINTS_YES, false);
            }
            else
            {
                MakeSettingEnabled (_SETTING_DOUBLEPRINTS_YES, true);
            }
        
            // No "Picture CD" option for reprints or with "Premium CD" processing
            if ( reprint_selected || 
                 IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS) ) 
            {
                MakeSettingEnabled(_SETTING_CDTYPE_PICTURECD, false);
            }
            else
            {
                MakeSettingEnabled(_SETTING_CDTYPE_PICTURECD, true);
            }
    
            // No Retailer CD for reprints; "Premium CD" processing forces Retailer CD
            if ( reprint_selected ) 
            {
                MakeSettingEnabled(_SETTING_CDTYPE_RETAILERCD, false);
            }
            else
            {
                MakeSettingEnabled(_SETTING_CDTYPE_RETAILERCD, true);
                if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS) )
                {
                    change_needed = change_needed || MakeSettingChecked(_SETTING_CDTYPE_RETAILERCD);
                }
            }

            // No "No CD" option if "Premium CD" processing picked  
            if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS) )
            {
                MakeSettingEnabled(_SETTING_CDTYPE_NOCD, false);
            }
            else
            {
                MakeSettingEnabled(_SETTING_CDTYPE_NOCD, true) ;
                if ( reprint_selected )
                {
                    change_needed = change_needed || MakeSettingChecked(_SETTING_CDTYPE_NOCD);
                }
            }

            return change_needed;  // ask Controller to come back and enforce any changes we made
        }

        private void ClearAllSettings(bool enabled, bool ticked)
        {            
            foreach ( Setting setting in _settingsIndex.Values )
            {
                setting.Checked=ticked;
                setting.Enabled=enabled;
            }
        }

        // Retrieves order from state.orderToEdit or state.iOrderDetailsOrderID; stores it into _orderID field.
        // Loads the order's cart and extracts settings out of its metadata.
        // Returns null  --> error was encountered; has already been logged
        // Returns true  --> settings were loaded, but with warnings
        // Returns false --> settings were loaded as usual
        private bool? LoadSettingsFromOrder()
        {
            bool parseWarnings=false;

            ClearAllSettings(true, false) ;

            // get the order number out of nav state, or die trying

            int? nOrderToEdit = null;
            if ( State.Contains("orderToEdit") ) 
            {
                nOrderToEdit = State["orderToEdit"] as int?;
            }
            else if ( State.Contains("iOrderDetailsOrderID") ) 
            {
                nOrderToEdit = State["iOrderDetailsOrderID"] as int?;
            }

            if ( nOrderToEdit == null ) 
            {
                _log.LogErr("Could not get order ID out of the state.");
                ClearAllSettings(false, false);
                return null;
            }
            
            _log.LogInfo("Editing order ID: " + nOrderToEdit.Value.ToString());

            // use that to load an order object, or die trying 

            _orderID = nOrderToEdit.Value;
            bool loaded = LoadCartFromBOs(_orderID);
            if ( !loaded ) 
            {                              
                _log.LogErr("Could not load cart from BO for orderID=" + _orderID.ToString());
                return null;
            }                                       

            // Get order number for display in window title.

            _orderNumber = _cart.GetAttribute(_ORDER_ATTR_ORDER_NUMBER).ToString();

            // Load input details into form
            
            _firstName = _cart.GetCustomerAttribute( _ORDER_ATTR_FIRST_NAME ) as string;
            _lastName = _cart.GetCustomerAttribute( _ORDER_ATTR_LAST_NAME ) as string;
            _emailAddr = _cart.GetCustomerAttribute( _ORDER_ATTR_EMAIL ) as string;
            _phoneNumber = _cart.GetCustomerAttribute( _ORDER_ATTR_PHONE_NUMBER ) as string;
            
            // get the (formerly DSCFilmSettings) parameters out of the order's metadata

            InputSource srctype;
	        try {
                srctype = (InputSource)_cart.GetAttribute(_ORDER_ATTR_INPUT_SOURCE);
            } 
            catch ( Exception ex ) {
                _log.LogErr("Could not get InputSource from cart. " + ex.ToString());
                srctype = InputSource.DSCBatchProcess; // either is fine, we will be assuming 35mm in switch() in a moment
            }

            switch ( srctype ) {
            case InputSource.FilmScannerProcess:
            case InputSource.DSCBatchProcess:
                MakeSettingChecked(_SETTING_FILMTYPE_35MM);
                break;
            case InputSource.FilmScannerProcessAPS:
            case InputSource.DSCBatchProcessAPS:
                MakeSettingChecked(_SETTING_FILMTYPE_APS);
                break;
            default:
                _log.LogErr("Unexpected input source: " + srctype.ToString());
                MakeSettingChecked(_SETTING_FILMTYPE_35MM); 
                parseWarnings=true; 
                break;
            }

	        int exps = (int) _cart.GetAttribute(_ORDER_ATTR_FILM_LENGTH);
            if ( exps < 20 ) 
            {
                MakeSettingChecked(_SETTING_FILMLENGTH_LOW);
            }
            else if ( exps < 30 ) 
            {
                MakeSettingChecked(_SETTING_FILMLENGTH_MEDIUM);
            }
            else 
            {
                MakeSettingChecked(_SETTING_FILMLENGTH_HIGH);
            }

            // double prints setting is derived from product sizes and quantities in the order
            var fourBys = _cart.FindProducts("4R", null);
            var fiveBys = _cart.FindProducts("5R", null);

            if ( fourBys.Count > 0 && fiveBys.Count > 0 ) 
            {
                // impossible situation ... only one size should be in there
                _log.LogErr("Unexpected situation: order has both 4R and 5R products! orderID=" + nOrderToEdit);
                // default to 4R, display whatever quantity is configured for the 4R products
                MakeSettingChecked(_SETTING_PRINTSIZE_4R);
                SelectSettingFromPrintCount(((IProductInfo)fourBys[0]).NumberOfCopies, "4R");
                object hasBorder = ((IProductInfo)fourBys[0]).GetAttribute(_PROD_ATTR_HAS_BORDER);
                if ( hasBorder != null) _hasBorder = (bool)hasBorder;
                parseWarnings = true;
            }
            else if ( fourBys.Count == 0 && fiveBys.Count == 0 ) 
            {
                // impossible situation ... order had neither of the possible sizes
                _log.LogErr("Unexpected situation: order has neither 4R and 5R products! orderID=" + nOrderToEdit);            
                MakeSettingChecked(_SETTING_PRINTSIZE_4R);
                MakeSettingChecked(_SETTING_FILMLENGTH_LOW);  
                parseWarnings = true;
            }
            else if ( fourBys.Count > 0 )
            {
                // only found 4R products
                MakeSettingChecked(_SETTING_PRINTSIZE_4R);
                SelectSettingFromPrintCount(((IProductInfo)fourBys[0]).NumberOfCopies, "4R");
                object hasBorder = ((IProductInfo)fourBys[0]).GetAttribute(_PROD_ATTR_HAS_BORDER);
                if ( hasBorder != null) _hasBorder = (bool)hasBorder;
            }
            else 
            {
                // only found 5R products
                MakeSettingChecked(_SETTING_PRINTSIZE_5R);
                SelectSettingFromPrintCount(((IProductInfo)fiveBys[0]).NumberOfCopies, "5R");
                object hasBorder = ((IProductInfo)fiveBys[0]).GetAttribute(_PROD_ATTR_HAS_BORDER);
                if ( hasBorder != null) _hasBorder = (bool)hasBorder;
            }

            // CD Type is determined by presence of a CD product; we only look at the first CD-type product we find, which is weak but
            //   which actually  could be intended behavior (we don't need to blow up if there are multiple CD types)
            ArrayList cdProducts = new ArrayList();
            for ( int n = 0; n < _cart.NumberOfProducts; n++ )
            {
                if ( _cart[n].ProductDestinationTag.Equals( "LocalCD" ) ) 
                {
                    cdProducts.Add(_cart[n]);
                }
            }
            
            if ( cdProducts.Count == 0 ) 
            {
                MakeSettingChecked(_SETTING_CDTYPE_NOCD);
            }
            else 
            {
                if ( cdProducts.Count > 1 ) 
                {
                    _log.LogErr( "Unexpected situation: order has more than one LocalCD product -- ignoring all but first. orderID=" + nOrderToEdit);
                }
                switch ( ((IProductInfo)cdProducts[0]).ProductTag ) 
                {
                    case "VelnetoCDWithThumbnails": case "PictureCD":
                        MakeSettingChecked(_SETTING_CDTYPE_PICTURECD);
                        break;
                    case "RetailerCD": case "GenericCD": case "TargetCD": case "StoreBrandCD":
                        MakeSettingChecked(_SETTING_CDTYPE_RETAILERCD); 
                        break;
                    default:
                        MakeSettingChecked(_SETTING_CDTYPE_PICTURECD);
                        _log.LogErr("Unexpected CD product ID: " + ((IProductInfo)cdProducts[0]).ProductTag + " -- assuming PictureCD. orderID=" + nOrderToEdit);
                        break;
                } 
            }

            // set the retailer-bannered reprint/new order type item

            OrderType ot = (OrderType)_cart.GetAttribute(_ORDER_ATTR_ORDER_TYPE);
            switch ( ot )
            {
                case OrderType.kOrderType_Regular:
                    MakeSettingChecked(_SETTING_ORDERTYPE_NEW); break;
                case OrderType.kOrderType_Reprint:
                    MakeSettingChecked(_SETTING_ORDERTYPE_REPRINT); break;
                default:
                    _log.LogErr ("Unexpected order type: "+ot.ToString()+"; expected only New or Reprint -- assuming NEW. orderID=" + nOrderToEdit);
                    MakeSettingChecked(_SETTING_ORDERTYPE_NEW); break;
            }

            int pkg = (int)_cart.GetAttribute(_ORDER_ATTR_PACKAGE_ID);
            switch ( pkg ) 
            {
                case 1:
                    MakeSettingChecked(_SETTING_PROCESSINGPKG_PREMIUM); break;
                case 2:
                    MakeSettingChecked(_SETTING_PROCESSINGPKG_BASIC); break;
                case 3:
                    MakeSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS); break;
                default:
                    _log.LogErr("Unexpected processing package ID: " + pkg.ToString()+"; expected only 1, 2 or 3; assuming 2. orderID=" + nOrderToEdit);
                    MakeSettingChecked(_SETTING_PROCESSINGPKG_BASIC); break;
            }
            return parseWarnings;
        }

        // Pre-select the setting corresponding to the given quantity of prints 
        //   (Currently the only valid option is 1 or 2 prints per role, regardless of the size)
        private void SelectSettingFromPrintCount(int printQuantity, string printSize)
        {
            switch ( printQuantity )
            {
                case 1:
                    MakeSettingChecked(_SETTING_DOUBLEPRINTS_NO); return;
                case 2:
                    
                    MakeSettingChecked(_SETTING_DOUBLEPRINTS_YES); return;
                default:
                    _log.LogErr ("Unexpected situation: order has quantity=" + printQuantity.ToString() + " for " + printSize + " (only 1 or 2 are valid values)");
                    MakeSettingChecked(_SETTING_DOUBLEPRINTS_NO); return;
            }
        }

        /// <summary>
        /// Loads a cart from a persisted order.
        /// </summary>
        /// <param name="nOrderID">ID of the saved order to load</param>
	    protected bool LoadCartFromBOs(int nOrderID)
	    {
            try
		    {
                _cart = null;
                _shoppingcarthelper = new ShoppingCartHelper(this.State);
                if (!_shoppingcarthelper.GetCartFromBusinessObjects(nOrderID, out _cart))
                {
                    _shoppingcarthelper = null;
                    return false;
                }
            }
		    catch (Exception ex)
		    {
                _log.LogErr("An error occurred while loading a shopping cart with order ID {0}. {1}", nOrderID, ex.ToString());
                _shoppingcarthelper = null;
                return false;
		    }

            _shoppingcarthelper = null;
            return true;
	    }
        #endregion

        #region Business logic functions

        /// <summary>Offer Low/Medium/High internal exposure counts (12/24/36) 
        /// or Low/Medium/High external exposure counts (15/25/40) according to the film type.
        /// Externally we talk about exposures; internally we store the internal exposure counts, which is why they're different.
        /// </summary>
        private void RefreshFilmLengthLabels()
        {
            bool is35mm = _settingsIndex[_SETTING_FILMTYPE_35MM].Checked;
            bool isAPS = !is35mm;

            _settingsIndex[_SETTING_FILMLENGTH_LOW].Name    = isAPS ? "FormOrderSettings.15" : "FormOrderSettings.12";
            _settingsIndex[_SETTING_FILMLENGTH_MEDIUM].Name = isAPS ? "FormOrderSettings.25" : "FormOrderSettings.24";
            _settingsIndex[_SETTING_FILMLENGTH_HIGH].Name   = isAPS ? "FormOrderSettings.40" : "FormOrderSettings.36";
        }

        /// <summary> Ticks exactly one option from a set of options (e.g. User must choose "35mm" or "APS", but not both).</summary>
        /// <param name="settingTag">A settings tag, e.g. "filmtype.35mm" (prefix "filmtype" indicates the whole set)</param>
        /// <returns>
        /// False = Operation was no-op because the desired tag was already ticked; 
        /// True  = Chosen setting was changed
        /// </returns>
        private bool MakeSettingChecked(string settingTag)
        {
            bool changed = false;
            int dotPos = settingTag.IndexOf('.');
            string prefix = settingTag.Substring(0,dotPos);
            SettingsListItem settings = _settingsGroups[prefix];

            for ( int n = 0; n < settings.Settings.Count; n++ )
            {
                var setting = settings.Settings[n] as Setting;

                bool toCheck = ( setting.OtherName.Equals(settingTag) );
                if ( ( toCheck ) && ( ! setting.Checked ) ) changed=true;

                setting.Checked = toCheck;
            }

            return changed;
        }

        /// <summary>Checks whether the given settings tag is set to Checked 
        /// </summary>
        /// <returns>True if the option with the given tag is Checked, else false.
        /// Throws if no option with that tag exists in its set.
        /// </returns>
        private bool IsSettingChecked(string settingTag)
        {
            int dotPos = settingTag.IndexOf('.');
            string prefix = settingTag.Substring(0, dotPos);
            SettingsListItem settings = _settingsGroups[prefix];

            for (int n = 0; n < settings.Settings.Count; n++)
            {
                var setting = settings.Settings[n] as Setting;

                if (setting.OtherName.Equals(settingTag)) return setting.Checked;
            }

            throw new Exception("No setting with setting tag '" + settingTag + "' was found.");
        }

        /// <summary>Makes a particular setting enabled or disabled
        /// </summary>
        private void MakeSettingEnabled(string settingTag, bool enable)
        {
            int dotPos = settingTag.IndexOf('.');
            string prefix = settingTag.Substring(0, dotPos);
            SettingsListItem settings = _settingsGroups[prefix];

            for (int n = 0; n < settings.Settings.Count; n++)
            {
                var setting = settings.Settings[n] as Setting;

                if ( setting.OtherName.Equals(settingTag) ) 
                {
                    setting.Enabled = enable;
                    return;
                }
            }
        }

 
        /// <summary> Writes the edited cart into an order business object: either the original order 
        /// (whose products and charges are removed first) or a newly created order.
        /// </summary>
        private void SaveCartToOrder( ref int nOrderID)
        {
            IBOFactory bofactory = new BOFactory();
            if ( bofactory == null ) 
            {
                throw new Exception( "Could not get BOfactory with which to create film drop order." );
            }

            IBusinessObj orderBO;

            if ( USE_SAME_ORDER )
            {
                orderBO = (IRow) bofactory.GetBO("order", _orderID);
                nOrderID = _orderID;                 
                _cart.RemoveProductsFromOrder();   _cart.RemoveChargesFromOrder(); 
            }
            else // Create New BO to Replace Old                  
            {
                object outorderidObj = null;    
                orderBO = bofactory.CreateBO( "Order", out outorderidObj );
                nOrderID = (int) outorderidObj;  
            }

            int retVal = _cart.ConvertToOrderSynchronously( orderBO );
        }

        private void SubmitFilmDropOrder( int orderid )
        {
            IBOFactory bofactory = new BOFactory();
            if ( bofactory == null ) 
            {
                throw new Exception( "Could not get BOfactory with which to submit film drop order." );
            }
            
            // Before submitting order, let the lab manager recalculate payment time/priority for the order.
            if ( SetupPCMHelper.EnablePromisedTime )
            {
                LabMgrClient lmc = GetLabManagerClient();
                if( lmc != null )
                {
                    int priority = GetCartPriority();
                    PickupTimeData[] results = null;

                    string orderName = this._orderNumber;
                    LABMANAGERSERVICELib.RpLmResult result = lmc.OrderRequestWithCart( orderid, _cart, ref orderName, ref priority, ref results );
                    if( result != RpLmResult.kRpLmResult_OK )
                    {
                        _log.LogErr( "Lab Manager failed to calculate a pickup time for order with id = {0}. result = {1}", orderid, result.ToString() );
                    }
                }

                if( lmc != null && !lmc.ConfirmOrder( this._orderNumber, RpLmSegmentation.kRpLmSegmentation_ConfirmedByPccBackup ) )
                {
                    _log.LogErr( "Call to ConfirmOrder() on the Lab Manager failed for order with id = {0}.", orderid );
                }
            }

            // Insert the original pick up time to database => satisfy what PS Console please need.
            IRow order_obj = (IRow) bofactory.GetBO("order", orderid);
            order_obj[_ORDER_ATTR_PICKUPTIME] = _originalPickupTime;
            order_obj.Update();

            ICalbelorFlowController flow;
            bool ok = GetFlowController( out flow ); if (!ok) throw new Exception("Could not get Flow Controller");

            if (  ! StartOrderOnFlow( orderid, flow, (string)_cart.GetAttribute(_ORDER_ATTR_ORIGINATINGCLIENT) ) )
            {
                throw new Exception( "Failed to start order on FlowController, order ID = " + orderid.ToString() );
            }
        }

        private void UpdateCartFromSettings()
        {
            if (_firstName != null) _cart.SetCustomerAttribute( _ORDER_ATTR_FIRST_NAME, _firstName );
            if (_lastName != null) _cart.SetCustomerAttribute( _ORDER_ATTR_LAST_NAME, _lastName );
            if (_emailAddr != null) _cart.SetCustomerAttribute( _ORDER_ATTR_EMAIL, _emailAddr );
            if (_phoneNumber != null) _cart.SetCustomerAttribute( _ORDER_ATTR_PHONE_NUMBER, _phoneNumber );

            bool isnew = IsSettingChecked(_SETTING_ORDERTYPE_NEW);
            OrderType ordertype = isnew ? OrderType.kOrderType_Regular : OrderType.kOrderType_Reprint;
            _cart.SetAttribute ( _ORDER_ATTR_ORDER_TYPE, ordertype );

		    if (!isnew)
			 	_cart.SetAttribute ( _ORDER_ATTR_PRIORITY, (int)PriorityType.kOrderPriority_Regular );

		    bool isaps = IsSettingChecked( _SETTING_FILMTYPE_APS );
            InputSource film = InputSource.DSCBatchProcess;
		        
            if ( isnew ) 
            {
                film = isaps ? InputSource.DSCBatchProcessAPS : InputSource.DSCBatchProcess;
            } 
            else 
            {
			    film = isaps ? InputSource.FilmScannerProcessAPS : InputSource.FilmScannerProcess;
            }
            _cart.SetAttribute ( _ORDER_ATTR_INPUT_SOURCE, film );
		
		    int exposures = 0;

            if ( IsSettingChecked(_SETTING_FILMLENGTH_LOW) )    
            {
			    exposures = isaps ? 15 : 12;
            }
            else if ( IsSettingChecked(_SETTING_FILMLENGTH_MEDIUM) ) 
            {
			    exposures = isaps ? 25 : 24;
            }
            else 
            {
			    exposures = isaps ? 40 : 36;
            }

		    _cart.SetAttribute ( _ORDER_ATTR_FILM_LENGTH, exposures);		

            if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS) )
            {
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_NAME,  "PremiumPlusCD" );  
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_ID, 3 );
            }
            else if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUM) )
            {
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_NAME,  "Premium" );  
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_ID, 1 );
            }
            else
            {
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_NAME,  "Basic" ); 
                _cart.SetAttribute ( _ORDER_ATTR_PACKAGE_ID, 2 );
            }

            // actual destination tag for export products is determined per the enterorder's config, not the lab rollout config
            string localDestTag = "68XXLP";
            if ( LabUploadHelper.EnableLabUpload && LabUploadHelper.WhichLabEnabled.Equals("DLS") )
            {
                localDestTag = "DLS";
            }
								
            while ( _cart.NumberOfProducts > 0 ) 
            {
                _cart.RemoveProduct( _cart[0] );
            }
            
            string dbName = IsSettingChecked( _SETTING_PRINTSIZE_4R ) ? "4R" : "5R";
            int quantity  = IsSettingChecked( _SETTING_DOUBLEPRINTS_YES ) ? 2 : 1;
            MediaSurface media = MediaSurface.Paper_Semi_Gls;
            if ( !IsSettingChecked(_SETTING_PROCESSINGPKG_BASIC) ) media = MediaSurface.Paper_Hi_Gls;

            ProductInfo prodInfo           = new ProductInfo (dbName); 
            prodInfo.NumberOfCopies        = quantity;
            prodInfo.ProductDestinationTag = localDestTag;
            prodInfo.SetAttribute       (   _PROD_ATTR_MEDIA_SURFACE, media  );
            bool save2ndQuantityCharge     = ( quantity > 1 && dbName.Equals("4R") );

            ProductSetupHelper.Instance.SetupProduct(prodInfo);
            this.AddModifiers(prodInfo.Modifiers);
            _cart.AddProduct(prodInfo);

            if ( IsSettingChecked(_SETTING_ORDERTYPE_NEW) ) 
            {                	
                prodInfo = new ProductInfo ("AutoIPLayout");
                prodInfo.NumberOfCopies = 1;
                prodInfo.ProductDestinationTag = localDestTag;
                prodInfo.SetAttribute( _PROD_ATTR_MEDIA_SURFACE, media  );
                ProductSetupHelper.Instance.SetupProduct(prodInfo);
                _cart.AddProduct( prodInfo );
            }

            if ( !IsSettingChecked(_SETTING_CDTYPE_NOCD) ) 
            {
				string dbname = "VelnetoCDWithThumbnails";
				
                if ( IsSettingChecked(_SETTING_CDTYPE_RETAILERCD) )  
                {
                    dbname = "TargetCD";
                }
			
                prodInfo = new ProductInfo (dbname); 
                prodInfo.ProductDestinationTag = "LocalCD";
                prodInfo.SetAttribute( _PROD_ATTR_MEDIA_SURFACE, media  );
                prodInfo.NumberOfCopies = 1;
                ProductSetupHelper.Instance.SetupProduct(prodInfo);
                this.AddModifiers(prodInfo.Modifiers);
                _cart.AddProduct(prodInfo);
            }

            while ( _cart.Charges.Count > 0 )
            {
                _cart.Charges.RemoveCharge(_cart.Charges[0]);
            }

            if ( isnew ) // add processing charge only in New order case
            {
		        Charge charge = new Charge("35mmFilmProcessing");
                this.AddModifiers(charge.Modifiers);
                charge.ChargeDestinationTag = localDestTag;
                charge.NumberOfCopies       = 1;
		        _cart.Charges.AddCharge(charge);

                if ( isaps ) 
                {
			        charge = new Charge("APSFilmProcessing");
                    this.AddModifiers(charge.Modifiers);
                    charge.ChargeDestinationTag = localDestTag;
                    charge.NumberOfCopies       = 1;
			        _cart.Charges.AddCharge(charge);
		        }
            }
					
		    if ( save2ndQuantityCharge ) // as needed for double-printed 4x6 prints
            {
                Charge charge = new Charge("4x6DoublePrints");
                this.AddModifiers(charge.Modifiers);
                charge.ChargeDestinationTag = localDestTag;
                charge.NumberOfCopies       = 1;
                _cart.Charges.AddCharge(charge);
            }

            _originalPickupTime = _cart.GetAttribute(_ORDER_ATTR_PICKUPTIME);

            string originatingClientName = Cfg.GetString("EnterOrder\\\\OriginatingClientNames", "FilmDropEdit", "APEXFilmDropEdit");
            _cart.SetAttribute(_ORDER_ATTR_ORIGINATINGCLIENT, originatingClientName);
        }


        private bool GetFlowController( out ICalbelorFlowController flow )
        {
            flow = null;
            bool success = true;
            try
            {
                flow = (ICalbelorFlowController)PermanentServices.GetService("Flow Controller");
                if( flow == null )
                {
                    success = false; 
                }
            }
            catch( System.Runtime.InteropServices.COMException ce )
            {
                success = false;
                _log.LogErr("FormEditFilmDropController . GetFlowController --> " +
                    string.Format( "A COM exception occurred while retrieving the flow controller component. (hr = {0})  {1}", ce.ErrorCode, ce.ToString() ) );
            }
            catch( System.Exception e )
            {
                success = false;
                _log.LogErr("FormEditFilmDropController . GetFlowController --> " + 
                    string.Format( "A COM exception occurred while retrieving the flow controller component. {0}", e.ToString() ) );
            }
            return success;
        }
  
        private LabMgrClient GetLabManagerClient()
        {
            LabMgrClient lmc = null;
            try
            {
                lmc = new LabMgrClient();
                if( !lmc.Init() )
                {
                    _log.LogErr("Couldn't initialize the Lab Manager Client.");
                    lmc = null;
                }
                else if( !lmc.Ping() )
                {
                    _log.LogErr("The Lab Manager service is not running.");
                    lmc = null;
                }
            }
            catch( Exception e )
            {
                _log.LogErr( "Exception occurred while initializing the Lab Manager Client. {0}", e.ToString() );
                lmc = null;
            }
            return lmc;
        }
        
        private bool StartOrderOnFlow(int orderId, ICalbelorFlowController flow, string originatingClientName)
        {
          InputSource  inpSrc    = (InputSource)_cart.GetAttribute(_ORDER_ATTR_INPUT_SOURCE);
          string       srcEnumName = inpSrc.ToString();
          string       registryKey = "\\LabMgrSettings\\OriginatingClientMap\\" + originatingClientName + "\\" + srcEnumName;

          string recipeName = Cfg.GetString(registryKey, "RecipeName", "{config}\\recipeApexFilmDropEditToDLS.xml");
          if ( recipeName.Length == 0 ) recipeName = "{config}\\recipeApexFilmDropEditToDLS.xml";
          if ( recipeName[0] != '{' ) recipeName = "{config}\\" + recipeName;
          recipeName = PathAccessor.Qualify(recipeName);
          
          try { 
            flow.StartOrderWithRecipe(orderId, false, recipeName); 
          }
          catch ( Exception e ) {
            _log.LogErr("StartOrderOnFlow --> " + 
                string.Format( "There was an exception when calling StartOrderWithRecipe on flow.\nOrder ID: {0}\nMessage: {1}", orderId, e.Message ));
            return false;
          }
          
          _log.LogDebug("StartOrderOnFlow --> Called StartOrderOnFlow on flow!" + string.Format("\norderId: {0}", orderId) );
          return true;
        }

	    private int GetCartPriority()
	    {
            try 
            {
                return (int)_cart.GetAttribute(_ORDER_ATTR_PRIORITY);
            } 
            catch ( Exception ex )
            {
                _log.LogErr("Could not get priority from cart. " + ex.ToString());
                return 0;
            }
        }

        private MediaSurface GetProductMediaSurface( IProductInfo prodInfo )
        {
            try
            {
                MediaSurface media = (MediaSurface)prodInfo.GetAttribute(_PROD_ATTR_MEDIA_SURFACE);
                return media;
            }
            catch( Exception ex )
            {
                _log.LogErr("Could not get MediaSurface from ProductInfo. " + ex.ToString());
                return MediaSurface.Paper_Semi_Gls;
            }
        }

        private void AddModifiers(IModifierCollection modifiers)
        {
            try
            {
                // Information that has to be added to the order so that pricing and flow work properly in all RPs
                switch( GetCartPriority() )
                {
                    case (int)PriorityType.kOrderPriority_Regular:
                        modifiers.AddModifier(modServiceLevelNextDay);
                        break;
                    case (int)PriorityType.kOrderPriority_Critical:
                        modifiers.AddModifier(modServiceLevelOneHour);
                        break;
                    default:
                        _log.LogErr( "Unexpected priority '"+ GetCartPriority().ToString() +"' -- no service level modifier added for order " + _cart.OrderID.ToString() );
                        break;
                }

                if ( IsSettingChecked(_SETTING_ORDERTYPE_NEW) )
                {
                    modifiers.AddModifier(modSourceFilm);
                }
                else if ( IsSettingChecked(_SETTING_ORDERTYPE_REPRINT ) ) 
                {
                    if ( IsSettingChecked(_SETTING_FILMTYPE_35MM ) ) 
                    {
                        modifiers.AddModifier(modSource35mmChop);
                    }
                    else if ( IsSettingChecked(_SETTING_FILMTYPE_APS ) ) 
                    {
                        modifiers.AddModifier(modSourceAPSChop);
                    }
                }

                if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUMPLUS) )
                {
                    modifiers.AddModifier(modProcessingPremiumPlus);
                }
                else if ( IsSettingChecked(_SETTING_PROCESSINGPKG_PREMIUM) )
                {
                    modifiers.AddModifier(modProcessingPremium);
                }
                else if ( IsSettingChecked(_SETTING_PROCESSINGPKG_BASIC) )
                {
                    modifiers.AddModifier(modProcessingBasic);
                }
            }
            catch ( System.Exception ex )
            {
                _log.LogErr( "Exception occurred while adding modifiers to a shopping cart order. {0}", ex.ToString() );
            }
        }

        #endregion
    }
}
