/*
 * Drives the order entry screen: it holds the customer fields, the selected input source and the
 * ordered product quantities, and turns them into a shopping cart that is handed to the flow
 * controller with a recipe file. Product state is read and written through the shared
 * ProductSetupHelper and per-source settings through OrderSettingsHelper, while this controller
 * enforces copy limits, the exclusions between CD, DVD and index print products, and picture
 * package selections. Start snapshots every setting for the recall button, reserves the next order
 * number, builds either the regular cart or the Film Drop cart, then clears the form and navigates
 * to the capture screen for the source. Film Drop orders follow their own path: fixed processing
 * packages, at most two copies, their own modifiers and charges, a Lab Manager order number
 * request when promised time is on, and a dedicated recipe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using LABMANAGERSERVICELib;
using CyteRa;

using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;


namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// Controller behind FormEnterOrder's IController interface; navigation and the shared State
    /// bag come from FormDPSBaseController. Many setters call UnsetPicturePackage, so any manual
    /// change drops the highlighted picture package unless the change is being made while a package
    /// is applied (m_bSetByPackage).
    /// </summary>
    public class FormEnterOrderController: Velneto.DPS.ManageOrders.FormDPSBaseController, FormEnterOrder.IController
    {
        #region Fields

        /// <summary>
        /// Attribute names written onto the shopping cart. orderAttribInputSource and
        /// orderAttribOrderType also serve as case labels in SetPicturePackageValue, so a package
        /// file uses the same key names, and orderAttribInputSource is the State key that
        /// CreateShoppingCart fills with the source name.
        /// </summary>
        private const string orderAttribOrderNumber = "ordernumber";
        private const string orderAttribPackageName = "picturepackagename";
        private const string orderAttribPackageID = "picturepackageid";
        private const string orderAttribPreview = "previewrequired";
        private const string orderAttribFlags = "flags";
        private const string orderAttribRedEye = "autoredeye";
        private const string orderAttribPriority = "prioritylevel";
        private const string orderAttribKptProcessing = "ImageProcessing";
        private const string orderAttribScanRes = "FilmScanResolution";
        private const string orderAttribOrderType = "OrderType";
        private const string orderAttribRollType = "FilmRollType";
        private const string orderAttribInputSource = "InputSource";
        private const string orderAttribDICE = "FilmDICEApplied";
        private const string orderAttribOriginator = "originatingclient";
        private const string orderAttribNumberOfImages = "FilmDropNumberOfImages";
        private const string orderAttribExtOrderNum = "ExternalOrderNumber";
        /// <summary>
        /// Customer attribute names for cart.SetCustomerAttribute; custAttribCustomerId is only set
        /// by the Film Drop cart, built from the last name and phone.
        /// </summary>
        private const string custAttribFirstname = "firstName";
        private const string custAttribLastname = "lastName";
        private const string custAttribEmail = "email";
        private const string custAttribPhone = "phone1";
        private const string custAttribCustomerId = "customerid";
        /// <summary>
        /// Destination tags: Film Drop prints go to dest68xxLP unless lab upload targets destDLS,
        /// Film Drop CD products go to destLocalCD, and every Film Drop charge is tagged destDLS.
        /// destDLS is also the value compared against LabUploadHelper.WhichLabEnabled.
        /// </summary>
        private const string destDLS = "DLS";
        private const string dest68xxLP = "68XXLP";
        private const string destLocalCD = "LocalCD";
        /// <summary>
        /// Modifier names that AddModifiers puts on Film Drop products and charges: service level
        /// from the pickup priority, source from order type and film type, processing level from
        /// the package button. modPrintSurfaceMatte is added separately, for matte Basic prints
        /// sent to DLS.
        /// </summary>
        private const string modServiceLevelOneHour = "ServiceLevel-1hr";
        private const string modServiceLevelNextDay = "ServiceLevel-NextDay";
        private const string modProcessingBasic = "Processing-Basic";
        private const string modProcessingPremium = "Processing-KPT Premium";
        private const string modProcessingPremiumPlus = "Processing-KPT Premium CD";
        private const string modOrderTypeNew = "ProductOrderType-New";
        private const string modOrderTypeReprint = "ProductOrderType-Reprint";
        private const string modSourceFilm = "Source-Film";
        private const string modSource35mmChop = "Source-35mm Chop";
        private const string modSourceAPSChop = "Source-APS Chop";
        private const string modPrintSurfaceMatte = "OutputAttribute-MatteFinish";
        /// <summary>
        /// Resource keys for the three Film Drop package labels returned by PicturePackageNames and
        /// PicturePackageButtonNames.
        /// </summary>
        private const string strLabelBasic = "FormEnterOrder.lblBasic";
        private const string strLabelPremium = "FormEnterOrder.lblPremium";
        private const string strLabelPremiumPlus = "FormEnterOrder.lblPremiumPlus";
        /// <summary>
        /// Film Drop package buttons. The number after the underscore is the position in the label
        /// arrays, so btnPackage_0 lines up with strLabelPremiumPlus at index 0, btnPackage_1 with
        /// Premium and btnPackage_2 with Basic. For other sources the same btnPackage_N form is
        /// split on '_' to find the configured package index.
        /// </summary>
        public const string ppBtnBasic = "btnPackage_2";
        public const string ppBtnPremium = "btnPackage_1";
        public const string ppBtnPremiumPlus = "btnPackage_0";
        /// <summary>
        /// Config section read for CategoriesForPrintSizes in ExpandedPrintProductIDList.
        /// </summary>
        private const string pathEnterOrder = "EnterOrder\\";
        private const int FILMDROPMAXCOPIES = 2;

        private LoggingHelper m_log;
        /// <summary>
        /// CD type for this order, exposed as CDTypeOrdered. InitNewOrder puts it back to
        /// VelnetoCD, and it is passed to AddCDIndexPrintToOrder so the index print matches the CD.
        /// </summary>
        private DPSCDType m_eCDType;
        /// <summary>
        /// The m_bSave, m_eSave, m_nSave and m_strSave fields form the snapshot taken at the top of
        /// Start and written back by RecallBtnClicked, so the last order's settings can be
        /// repeated. They only hold real values once m_bHasRecallInfo is true.
        /// </summary>
        private bool m_bSavePreview;
        private bool m_bSaveBWFilm;
        private MediaSurface m_eSavePrintFinish;
        private bool m_bSaveRedEye;
        private FilmScanResolution m_eSaveScanResolution;
        private FilmRollType m_eSaveRollType;
        private ImageProcessing m_eSaveFilmKPT;
        private ImageProcessing m_eSaveBatchScanKPT;
        private OrderType m_eSaveFilmOrderType;
        private OrderType m_eSaveFilmDropOrderType;
        private ImageProcessing m_eSaveFilmDropKPT;
        private DPSImageSelection m_eSaveDigitalImageSelection;
        private DPSImageSelection m_eSaveArchiveImageSelection;
        private DPSFilmType m_eSaveFilmType;
        private InputSource m_eSaveInputSource;
        private DPSCDType m_eSaveCDType;
        private bool m_bSaveWhiteBordersRequested;
        private bool m_bSaveFileExportRequested;
        /// <summary>
        /// Per-order choices kept only in this controller, not in OrderSettingsHelper; InitNewOrder
        /// clears both of them.
        /// </summary>
        private bool m_bWhiteBordersRequested;
        private bool m_bFullImageRequested;
        private bool m_bSaveFullImageRequested;
        /// <summary>
        /// Product key to quantity at the moment Start was called; RecallBtnClicked replays each
        /// entry through m_products. It is null until Start has run once.
        /// </summary>
        private Dictionary<String, int> m_savedQuantities;
        private string m_nSavePicturePackage;
        /// <summary>
        /// Name of the selected package button, such as btnPackage_1. It is empty after
        /// InitNewOrder and null after UnsetPicturePackage clears it.
        /// </summary>
        private string m_strPicturePackage;
        /// <summary>
        /// True only while the PicturePackageButton setter applies package values.
        /// UnsetPicturePackage checks it so the values being applied do not clear the package they
        /// came from, and the InputSource and CD setters skip their automatic CD index print step
        /// while it is set.
        /// </summary>
        private bool m_bSetByPackage;
        /// <summary>
        /// Caches of package descriptions and button label keys for sources other than Film Drop;
        /// each is built from m_packageCfg on first read and then reused.
        /// </summary>
        private string[] m_strPackageNames;
        private string[] m_strPackageButtonNames;
        /// <summary>
        /// Recipe paths read in the constructor: the preview and non-preview recipes from
        /// EnterOrder\Recipes, and the Film Drop recipe from the originating client map. GetRecipe
        /// picks one of them for each order.
        /// </summary>
        private string m_previewRecipe;
        private string m_recipe;
        private string m_filmDropRecipe;
        /// <summary>
        /// Becomes true the first time Start runs and is exposed as HasRecallInfo.
        /// </summary>
        private bool m_bHasRecallInfo;
        /// <summary>
        /// Backing flag for AddCDIndexPrintWhenCDAdded. It is set when a CD that carries a CD index
        /// print is removed, so adding a CD again brings the index print back, and it is cleared by
        /// InitNewOrder or by turning the CD index print off.
        /// </summary>
        private bool _autoAddCDIndexPrint;
        /// <summary>
        /// Lab Manager client cached by GetLabManagerClient; it stays null when initialization or
        /// ping fails, so the next call tries again.
        /// </summary>
        private LabMgrClient m_LabManager;
        /// <summary>
        /// The input source starts as Film. The switches on it log an error for any value they do
        /// not handle.
        /// </summary>
        private InputSource m_eInputSource = InputSource.Film;
        /// <summary>
        /// An empty order number means none has been assigned yet; EnteringForm requests one only
        /// while this is empty.
        /// </summary>
        private string m_strOrderNumber = "";
        private string m_strFirstname = "";
        private string m_strLastname = "";
        private string m_strEmail = "";
        private string m_strPhone1 = "";
        /// <summary>
        /// Product state for the order in progress lives in this helper rather than in the
        /// controller; quantities, CD flags and category lookups all go through it.
        /// </summary>
        private ProductSetupHelper m_products = ProductSetupHelper.Instance;
        /// <summary>
        /// Claim check number, sent with both kinds of cart as ExternalOrderNumber.
        /// </summary>
        private string m_strExternalOrderNumber = "";
        private string m_strSaveFirstname = "";
        private string m_strSaveLastname = "";
        private string m_strSaveEmail = "";
        private string m_strSavePhone1 = "";
        /// <summary>
        /// These saved settings start with explicit defaults rather than the type defaults; Start
        /// overwrites every one of them before RecallBtnClicked can use them.
        /// </summary>
        private bool m_bSaveDigitalICE = true;
        private ImageProcessing m_eSaveDigitalKPT = ImageProcessing.KPT;
        private DPS35mmFilmLength m_eSave35mmFilmLength = DPS35mmFilmLength.RollOf36;
        private DPSAPSFilmLength m_eSaveAPSFilmLength = DPSAPSFilmLength.Nikon;
        private string m_strSavePriority = "";
        private string m_strSaveClaimCheckNumber = "";
        /// <summary>
        /// Source of configured picture packages for orders other than Film Drop: each package is a
        /// Hashtable of setting names to string values, looked up by index.
        /// </summary>
        private IPicturePackage m_packageCfg = new PicturePackageConfig();
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the controller and loads the recipe paths. Any exception is logged and leaves the
        /// remaining recipe fields null, which makes GetRecipe return null later for that kind of
        /// order.
        /// </summary>
        public FormEnterOrderController(Navigator navigator)
            : base(navigator)
        {
            try
            {
                m_log = new LoggingHelper("FormEnterOrderController");

                // Clears any product quantities left in the product helper before the form is
                // used.
                m_products.ResetForNewOrder();

                // The value is only read when it exists, so without it m_previewRecipe stays null;
                // the same holds for m_recipe below.
                if (Cfg.ValueExists(@"EnterOrder\Recipes", "WithPreview"))
                {
                    m_previewRecipe = Cfg.GetString(@"EnterOrder\Recipes", "WithPreview", "{config}\recipe.xml");
                }

                if (Cfg.ValueExists(@"EnterOrder\Recipes", "WithoutPreview"))
                {
                    m_recipe = Cfg.GetString(@"EnterOrder\Recipes", "WithoutPreview", "{config}\recipe.xml");
                }

                // The Film Drop recipe is looked up under the LabMgrSettings originating client
                // map, keyed first by the Film Drop client id and then by the InputSource name
                // FilmDrop. A missing RecipeName falls back to the Film Drop to DLS recipe.
                EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                String clientSource = InputSource.FilmDrop.ToString();
                String db_OriginatingClient = config.GetOriginatingClientID(EnterOrderConfigHelper.CLIENTID_FILMDROP);
                String sConfigPath = @"\LabMgrSettings\OriginatingClientMap\" + db_OriginatingClient + "\\" + clientSource;
                m_filmDropRecipe = Cfg.GetString(sConfigPath, "RecipeName", "{config}\\recipeApexFilmDropEditToDLS.xml");

                // A configured bare file name is made relative to the {config} folder: recipeX.xml
                // becomes {config}\recipeX.xml, while a value that already starts with '{' is kept
                // as it is.
                if (m_filmDropRecipe[0] != '{')
                {
                    m_filmDropRecipe = "{config}\\" + m_filmDropRecipe;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while constructing the controller. {0}", ex.ToString());
            }
        }
        #endregion

        #region IController Members

        /// <summary>
        /// Called each time the form is shown. It assigns a first order number, drops the picture
        /// package after the order settings screen saved changes, and clamps quantities that new
        /// settings may have put over their limits.
        /// </summary>
        public virtual void EnteringForm()
        {
            try
            {
                if (m_strOrderNumber.Length == 0)	// first entry into this form after startup
                {
                    // Passing null makes GetOrderNumber create its own config helper. An empty
                    // result means automatic numbering is off or failed, so the field stays empty
                    // for manual entry.
                    string strOrder = GetOrderNumber(null);
                    if (strOrder.Length > 0)
                        m_strOrderNumber = strOrder;
                }

                // clear this if we're coming back from OrderSettings
                if (State.Contains("bOrderSettingsSaved"))
                {
                    // The flag is removed after use, so coming back to the form again without
                    // saving settings does not clear the package.
                    UnsetPicturePackage();
                    State.Remove("bOrderSettingsSaved");
                }

                // A settings change such as switching Film Drop to GASOrderEntry lowers the copy
                // limit, so quantities already entered are clamped here.
                CheckProductQuantities();
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while entering the form. {0}", ex.ToString());
            }
        }


        /// <summary>
        /// Starts the order on the form: snapshots recall info, reserves the next order number,
        /// builds and submits the cart, clears the form and navigates to the capture screen. It
        /// returns false when the cart cannot be created or the source is unknown; the recall
        /// snapshot is saved even then.
        /// </summary>
        public virtual bool Start()
        {
            // save all the recall info
            m_strSaveFirstname = FirstName;
            m_strSaveLastname = LastName;
            m_strSaveEmail = Email;
            m_strSavePhone1 = Phone1;
            // Preview and print finish are read for the current source, while the film lengths
            // always come from the FilmDrop settings and the order types, roll type and KPT values
            // from their fixed sources, matching how RecallBtnClicked writes them back.
            m_bSavePreview = OrderSettingsHelper.GetPreview(m_eInputSource);
            m_bSaveBWFilm = BWFilm;
            m_eSavePrintFinish = OrderSettingsHelper.GetPrintFinish(m_eInputSource);
            m_bSaveRedEye = RedEye;
            m_eSaveScanResolution = ScanResolution;
            m_bSaveDigitalICE = DigitalICE;
            m_eSaveFilmOrderType = FilmOrderType;
            m_eSaveFilmDropOrderType = FilmDropOrderType;
            m_eSaveRollType = RollType;
            m_eSaveFilmKPT = FilmKPT;
            m_eSaveFilmDropKPT = FilmDropKPT;
            m_eSaveDigitalKPT = DigitalKPT;
            m_eSaveBatchScanKPT = BatchScanKPT;
            m_eSaveDigitalImageSelection = DigitalImageSelect;
            m_eSaveArchiveImageSelection = ArchiveImageSelect;
            m_eSaveFilmType = FilmType;
            m_eSave35mmFilmLength = OrderSettingsHelper.Get35mmFilmLength(InputSource.FilmDrop);
            m_eSaveAPSFilmLength = OrderSettingsHelper.GetAPSFilmLength(InputSource.FilmDrop);
            m_eSaveInputSource = InputSource;
            m_eSaveCDType = m_eCDType;
            m_bSaveWhiteBordersRequested = WhiteBordersRequested;
            m_bSaveFullImageRequested = FullImageRequested;
            m_bSaveFileExportRequested = FileExportRequested;
            m_strSaveClaimCheckNumber = ClaimCheckNumber;
            // A new dictionary each time, so recall restores only the products of the last started
            // order.
            m_savedQuantities = new Dictionary<String, int>();
            foreach (string product in m_products.OrderedProducts)
            {
                m_savedQuantities[product] = m_products.GetProductQuantity(product);
            }
            // The priority is saved by name from the pickup options of the current source.
            PickupOptionsHelper priorities = new PickupOptionsHelper(m_eInputSource);
            m_strSavePriority = priorities.SelectedPriorityName;
            m_nSavePicturePackage = m_strPicturePackage;
            m_bHasRecallInfo = true;

            // start the order
            try
            {                           
                // Moves the automatic counter one past the number being used, so a number typed in
                // by hand continues the sequence from there.
                SetNextOrderNumber(m_strOrderNumber);

                bool bRet = false;
                if (InputSource.FilmDrop == m_eInputSource)
                {
                    bRet = CreateShoppingCartForFilmDrop();
                }
                else
                {
                    bRet = CreateShoppingCart();
                }
                if (!bRet)
                {
                    return false;
                }
                // The cart has already been submitted here, so the form is cleared and a fresh
                // order number drawn before navigating away; the capture screens work from the
                // State entries and the order created above.
                InitNewOrder();
                switch (m_eInputSource)
                {
                case InputSource.DigitalCapture:
                    // ThisOrderONLYHasAnArchiveCDInIt was written by CreateShoppingCart just above
                    // and holds the string form of a bool, hence the comparison with
                    // true.ToString(). An archive-only order or an all-images selection skips the
                    // image selection screen.
                    if ((DPSImageSelection.AllImages == DigitalImageSelect)
                        ||
                        ((State.Contains("ThisOrderONLYHasAnArchiveCDInIt")) && (((String)State["ThisOrderONLYHasAnArchiveCDInIt"]) == true.ToString()))
                        )
                    {
                        Navigate("digitalOrderCaptureAll");
                    }
                    else
                    {
                        Navigate("select_digital_input");
                    }
                    break;
                case InputSource.PrintScan:
                    {
                        // With both scanners healthy, the configured PrintScannerType decides.
                        // Otherwise a healthy batch scanner wins, and in every remaining case,
                        // including neither scanner being healthy, the flatbed print scanner
                        // screen is used.
                        bool bBatchScannerHealthy = BatchScannerHelper.Instance.IsScannerHealthy;
                        bool bFlatbedScannerHealthy = FlatbedScannerHelper.Instance.IsScannerHealthy;

                        if (bFlatbedScannerHealthy && bBatchScannerHealthy)
                        {
                            if (PrintScannerType.Flatbed == OrderSettingsHelper.GetPrintScannerType(InputSource.PrintScan))
                            {
                                Navigate("printscanner");
                            }
                            else
                            {
                                Navigate("batchscanner");
                            }
                        }
                        else
                        {
                            if (bBatchScannerHealthy)
                            {
                                Navigate("batchscanner");
                            }
                            else
                            {
                                Navigate("printscanner");
                            }
                        }
                    }
                    break;
                case InputSource.Film:
                    Navigate("scanfilm");
                    break;
                case InputSource.CompletedOrder:
                    Navigate("selectCompletedOrder");
                    break;
                case InputSource.DigitalProjectCapture:
                    Navigate("selectZaldanoInput");
                    break;
                // Film Drop orders have no capture screen; the cart already holds everything and
                // has been sent to flow.
                case InputSource.FilmDrop:
                    break;
                default:
                    m_log.LogErr("Unknown InputSource encountered (" + m_eInputSource.ToString() + ") -- code is out of date!");
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while starting an order with order number {0}. {1}", m_strOrderNumber, ex.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Clears the form for a new order, which also draws a new order number when automatic
        /// numbering is on.
        /// </summary>
        public void ResetOrderBtnClicked()
        {
            InitNewOrder();
        }


        /// <summary>
        /// Read from config on every access, so the value reflects the current config each time.
        /// </summary>
        public bool ShowConfirmStartOrder
        {
            get
            {
                EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                bool bRet = config.ConfirmStartOrder;
                return bRet;
            }
        }


        /// <summary>
        /// Opens the settings screen that belongs to the current source; an unknown source is
        /// logged and nothing is opened.
        /// </summary>
        public void OrderSettingsBtnClicked()
        {
            switch (m_eInputSource)
            {
            case InputSource.Film:
                Navigate("filmOrderSettings");
                break;
            case InputSource.DigitalCapture:
                Navigate("digitalOrderSettings");
                break;
            case InputSource.CompletedOrder:
                Navigate("archiveOrderSettings");
                break;
            case InputSource.PrintScan:
                Navigate("batchscannersettings");
                break;
            case InputSource.FilmDrop:
                Navigate("filmdropOrderSettings");
                break;
            case InputSource.DigitalProjectCapture:
                Navigate("projectOrderSettings");
                break;
            default:
                m_log.LogErr("Unknown InputSource encountered (" + m_eInputSource.ToString() + ") -- code is out of date!");
                break;
            }
        }


        /// <summary>
        /// Writes the snapshot taken by Start back into the form, the product helper and
        /// OrderSettingsHelper. HasRecallInfo tells whether Start has run; before that
        /// m_savedQuantities is null.
        /// </summary>
        public void RecallBtnClicked()
        {
            FirstName = m_strSaveFirstname;
            LastName = m_strSaveLastname;
            Email = m_strSaveEmail;
            Phone1 = m_strSavePhone1;
            // The source is restored through its property, which clears the package and, for Film
            // Drop or project capture, resets all products; the product reset and quantity replay
            // therefore come after this line.
            InputSource = m_eSaveInputSource;
            m_eCDType = m_eSaveCDType;
            m_bWhiteBordersRequested = m_bSaveWhiteBordersRequested;
            m_bFullImageRequested = m_bSaveFullImageRequested;
            FileExportRequested = m_bSaveFileExportRequested;
            ClaimCheckNumber = m_strSaveClaimCheckNumber;

            // Products are reset before the saved quantities are replayed, so nothing from the
            // current form survives. Quantities go straight to the helper, bypassing the copy
            // clamp and package clearing in SetProductQuantity.
            m_products.ResetForNewOrder(false);

            foreach (String key in m_savedQuantities.Keys)
            {
                m_products.SetProductQuantity(key, m_savedQuantities[key]);
            }

            // The package name is restored after the InputSource property has cleared it.
            m_strPicturePackage = m_nSavePicturePackage;
            // Settings written for m_eInputSource use the source just restored, not the one shown
            // before recall.
            OrderSettingsHelper.SetBWFilm(m_eInputSource, m_bSaveBWFilm);
            OrderSettingsHelper.SetPrintFinish(m_eInputSource, m_eSavePrintFinish);
            OrderSettingsHelper.SetRedEye(m_eInputSource, m_bSaveRedEye);
            OrderSettingsHelper.SetScanResolution(m_eInputSource, m_eSaveScanResolution);
            OrderSettingsHelper.SetDigitalICE(m_eInputSource, m_bSaveDigitalICE);
            OrderSettingsHelper.SetOrderType(InputSource.Film, m_eSaveFilmOrderType);
            OrderSettingsHelper.SetOrderType(InputSource.FilmDrop, m_eSaveFilmDropOrderType);
            OrderSettingsHelper.SetRollType(InputSource.Film, m_eSaveRollType);

            // Restore KPT settings for Film
            OrderSettingsHelper.SetKPT(InputSource.Film, m_eSaveFilmKPT);

            // Restore KPT settings for BatchScan
            OrderSettingsHelper.SetKPT(InputSource.PrintScan, m_eSaveBatchScanKPT);

            // Restore KPT settings for Film Drop
            OrderSettingsHelper.SetKPT(InputSource.FilmDrop, m_eSaveFilmDropKPT);

            // Restore KPT settings for Digital
            OrderSettingsHelper.SetKPT(InputSource.DigitalCapture, m_eSaveDigitalKPT);

            OrderSettingsHelper.SetImageSelection(InputSource.DigitalCapture, m_eSaveDigitalImageSelection);
            OrderSettingsHelper.SetImageSelection(InputSource.CompletedOrder, m_eSaveArchiveImageSelection);
            OrderSettingsHelper.SetFilmType(InputSource.FilmDrop, m_eSaveFilmType);
            OrderSettingsHelper.Set35mmFilmLength(InputSource.FilmDrop, m_eSave35mmFilmLength);
            OrderSettingsHelper.SetAPSFilmLength(InputSource.FilmDrop, m_eSaveAPSFilmLength);
            // The saved priority name is selected again in the pickup options for the restored
            // source and persisted.
            PickupOptionsHelper eoSetting = new PickupOptionsHelper(m_eInputSource);
            eoSetting.SelectedPriorityName = m_strSavePriority;
            eoSetting.SaveAllSettings();
        }


        // set the quantity of an ordered product to nQuantity.
        // if nQuantity == 0, product is removed from order
        // non-ordered product should be added if nQuantity != 0
        public void SetProductQuantity(string strProduct, int nQuantity)
        {
            // An empty product name or a missing helper is ignored.
            if ((null == m_products) || (0 == strProduct.Length))
                return;

            if (nQuantity < 0)
                nQuantity = 0;

            // Quantities are clamped to the range 0 to the product maximum. For Film Drop, a
            // product whose configured maximum is above 2 is capped at 1 for GASOrderEntry and 2
            // otherwise; a 4R with maximum 10 and a request of 5 becomes 2, or 1 for a GAS order.
            // A maximum of 2 or less is kept.
            int nMaxNumberOfCopies = m_products.MaxCopiesForProduct(strProduct);
            if ((InputSource.FilmDrop == m_eInputSource) && (2 < nMaxNumberOfCopies))
            {
                nMaxNumberOfCopies = FilmDropOrderType == OrderType.GASOrderEntry ? 1 : 2;
            }
            if (nQuantity > nMaxNumberOfCopies)
            {
                nQuantity = nMaxNumberOfCopies;
            }

            // A failure to set the quantity is logged and does not stop the Film Drop 4R/5R check
            // below; a successful change also drops the selected picture package.
            try
            {
                m_products.SetProductQuantity(strProduct, nQuantity);
                UnsetPicturePackage();
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while setting a product quantity for product {0}. {1}", strProduct, ex.ToString());
            }

            // For Film Drop, a positive 4R quantity zeroes 5R and the reverse, so at most one of
            // them is ordered; setting either to 0 leaves the other alone.
            if (InputSource.FilmDrop == m_eInputSource)
            {
                try
                {
                    // We don't want to print both 4R and 5R, so set the one to zero that wasn't changed.
                    if (strProduct.Equals("4R") && (0 < nQuantity))
                    {
                        m_products.SetProductQuantity("5R", 0);
                    }
                    else if (strProduct.Equals("5R") && (0 < nQuantity))
                    {
                        m_products.SetProductQuantity("4R", 0);
                    }
                }
                catch (System.Exception ex)
                {
                    m_log.LogErr("Exception occurred while restting the quantity of a product. {0}", ex.ToString());
                }
            }
        }


        public bool ProductAvailable(string strProduct)
        {
            return m_products.ProductAvailable(strProduct);
        }


        /// <summary>
        /// For Film Drop the limit is fixed at 1 copy for GAS orders and 2 otherwise, whatever the
        /// product's configured maximum; other sources use MaxCopiesForProduct. In every case the
        /// product must also be available.
        /// </summary>
        public bool CanIncreaseQuantity(string strProduct)
        {
            int nCurrentQuantity = GetProductQuantity(strProduct);
            bool bRet = ((nCurrentQuantity < m_products.MaxCopiesForProduct(strProduct)) && (m_products.ProductAvailable(strProduct)));
            if (m_eInputSource == InputSource.FilmDrop)
            {
                if (OrderType.GASOrderEntry == FilmDropOrderType)
                {
                    bRet = ((nCurrentQuantity < 1) && (m_products.ProductAvailable(strProduct)));
                }
                else
                {
                    bRet = ((nCurrentQuantity < 2) && (m_products.ProductAvailable(strProduct)));
                }
            }
            return bRet;
        }


        /// <summary>
        /// Decrease is allowed while the quantity is above 0 and the product is available.
        /// </summary>
        public bool CanDecreaseQuantity(string strProduct)
        {
            int nCurrentQuantity = GetProductQuantity(strProduct);
            bool bRet = ((nCurrentQuantity > 0) && (m_products.ProductAvailable(strProduct)));
            return bRet;
        }


        /// <summary>
        /// Starting needs a defined input source and at least one ordered product; the order number
        /// is only required when promised time is off. With promised time on, an empty order number
        /// is allowed, and the Film Drop path asks the Lab Manager for one.
        /// </summary>
        public bool CanStartOrder()
        {
            bool bAnyProductsOrdered = m_products.AnyProductOrdered();

            bool bRet = false;
            if (SetupPCMHelper.EnablePromisedTime)
            {
                // disable start order when
                // 1. the product is not ordered
                bRet = ((InputSource.Undefined != InputSource) && bAnyProductsOrdered);
            }
            else
            {
                // disable start order when
                // 1. the order number is not set
                // 2. the product is not ordered
                bRet = (((0 < OrderNumber.Length) && (InputSource.Undefined != InputSource)) && bAnyProductsOrdered);
            }
            
            // A Film Drop order holding only AutoIPLayout or a CD therefore cannot be started.
            if (InputSource.FilmDrop == m_eInputSource)
            {
                // For Film Drop, we need either a 4R or a 5R to be ordered.
                bRet = (bRet && ((0 < GetProductQuantity("4R")) || (0 < GetProductQuantity("5R"))));
            }
            
            return bRet;
        }


        /// <summary>
        /// Returns 0 for an empty name, a missing helper or a lookup that throws, so callers can
        /// treat such products as not ordered.
        /// </summary>
        public int GetProductQuantity(string strProduct)
        {
            if ((null == m_products) || (0 == strProduct.Length))
                return 0;

            try
            {
                return m_products.GetProductQuantity(strProduct);
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while getting a product quantity for product {0}. {1}", strProduct, ex.ToString());
            }
            return 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Changing the source clears the package for the new source, adds a CD index print when a
        /// CD is already ordered, no package is being applied and the new source auto-includes one,
        /// and wipes all products for Film Drop or project capture, which draw on separate product
        /// sets (see PrintProductIDList).
        /// </summary>
        public InputSource InputSource
        {
            get { return m_eInputSource; }

            set
            {
                m_eInputSource = value;
                UnsetPicturePackage();
                if (false == m_bSetByPackage)
                {
                    if (m_products.CDHasBeenOrdered)
                    {
                        if (OrderSettingsHelper.GetAutoCDIncludeIndexPrint(InputSource))
                            CDIndexPrintOrdered = true;
                    }
                }
                if ((InputSource.FilmDrop == InputSource) || (InputSource.DigitalProjectCapture == InputSource))
                {
                    m_products.ResetForNewOrder();
                }
            }
        }


        public bool CDOrdered
        {
            get { return m_products.CDHasBeenOrdered; }
        }


        /// <summary>
        /// True when config auto-adds a CD index print with every CD, or when a CD carrying an
        /// index print was removed earlier in this order; Film Drop never auto-adds one. The setter
        /// only changes the remembered flag.
        /// </summary>
        private bool AddCDIndexPrintWhenCDAdded
        {
            get
            {
                EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                bool bAdd = (DPSCDIndexPrintOptions.AutoCDIndexPrint == config.CDIndexPrintOption) || _autoAddCDIndexPrint;
                if (m_eInputSource == InputSource.FilmDrop)
                {
                    bAdd = false;
                }
                return (bAdd);
            }

            set
            {
                _autoAddCDIndexPrint = value;
            }
        }


        /// <summary>
        /// Defaults to disabled. Film Drop with a package other than Basic stays disabled;
        /// otherwise the options are enabled when an ordered product falls in a category that
        /// allows an alternate surface: small format (including index and CD index prints), large
        /// format or ID photo. An exception also leaves them disabled.
        /// </summary>
        public bool DisablePrintFinishOptions
        {
            get
            {
                try
                {
                    if (InputSource.FilmDrop == m_eInputSource)
                    {
                        DPSProcessingPackage pp = OrderSettingsHelper.GetProcessingPackage(InputSource.FilmDrop);
                        if (DPSProcessingPackage.Basic != pp)
                            return true;
                    }

                    if (SmallFormatPrintOrdered || IndexPrintOrdered || CDIndexPrintOrdered)
                    {
                        if (ProductSetupHelper.Instance.IsCategoryAltSurfaceable(ProductSetupHelper.CAT_SmallFormat))
                        {
                            return false;
                        }
                    }

                    if (LargeFormatPrintOrdered && ProductSetupHelper.Instance.IsCategoryAltSurfaceable(ProductSetupHelper.CAT_LargeFormat))
                    {
                        return false;
                    }

                    if (PhotoIDInOrder && ProductSetupHelper.Instance.IsCategoryAltSurfaceable(ProductSetupHelper.CAT_IDPhoto))
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    m_log.LogErr("Exception occurred while determining whether or not to offer print finsh options. {0}", ex.ToString());
                }
                return true;
            }
        }


        /// <summary>
        /// Film Drop orders going to DLS through lab upload follow the lab's alternate surface
        /// switch, project capture never offers a finish, and every other case follows config. An
        /// exception gives false.
        /// </summary>
        public bool OfferPrintFinishOptions
        {
            get
            {
                try
                {
                    if (InputSource.FilmDrop == m_eInputSource)
                    {
                        if (LabUploadHelper.EnableLabUpload)
                        {
                            if (LabUploadHelper.WhichLabEnabled.Equals(FormEnterOrderController.destDLS))
                            {
                                return LabUploadHelper.IsFilmDropAlternateSurfaceEnabled;
                            }
                        }
                    }
                    if (InputSource.DigitalProjectCapture == InputSource)
                    {
                        return false;
                    }
                    return EnterOrderConfigHelper.IsAlternateSurfaceAvailable;
                }
                catch (Exception ex)
                {
                    m_log.LogErr("Exception occurred while determining whether or not to offer print finish options. {0}", ex.ToString());
                }
                return false;
            }
        }


        public bool IsProjectInputEnabled
        {
            get
            {
                return EnterOrderConfigHelper.IsProjectInputEnabled;
            }
        }


        /// <summary>
        /// Clamps each ordered product with the same Film Drop rule as SetProductQuantity, but
        /// writes to the helper directly so the picture package is kept; after switching Film Drop
        /// to GASOrderEntry, a 4R at 2 with a configured maximum above 2 drops to 1.
        /// </summary>
        public void CheckProductQuantities()
        {
            foreach (string product in m_products.OrderedProducts)
            {
                int nMaxNumberOfCopies = m_products.MaxCopiesForProduct(product);
                if ((InputSource.FilmDrop == m_eInputSource) && (2 < nMaxNumberOfCopies))
                {
                    nMaxNumberOfCopies = FilmDropOrderType == OrderType.GASOrderEntry ? 1 : 2;
                }
                if (m_products.GetProductQuantity(product) > nMaxNumberOfCopies)
                {
                    m_products.SetProductQuantity(product, nMaxNumberOfCopies);
                }
            }
        }


        /// <summary>
        /// The getter asks the helper whether CDTypeOrdered is a picture CD type. Setting true
        /// picks the type from source and scanner: print scan with a healthy batch scanner selected
        /// gets VelnetoCDWithThumbnails, film, Film Drop and other print scans get VelnetoCD, every
        /// other source uses PictureCDHelper.TypeOfCD.
        /// </summary>
        public bool PictureCDOrdered
        {
            get
            {
                bool bRet = m_products.CDTypeIsPictureCD(CDTypeOrdered);
                return (bRet);
            }

            set
            {
                if (value)
                {
                    // Bug 647 fix to assure Batch Scan orders use VelnetoCD or VelnetoCDWithThumbnails, nothing else
                    if (InputSource == InputSource.PrintScan
                        && OrderSettingsHelper.GetPrintScannerType(InputSource.PrintScan) == PrintScannerType.Batch
                        && BatchScannerHelper.Instance.IsScannerHealthy)
                        CDTypeOrdered = DPSCDType.VelnetoCDWithThumbnails;
                    else if (InputSource == InputSource.Film ||
                        InputSource == InputSource.FilmDrop ||
                        InputSource == InputSource.PrintScan)
                        CDTypeOrdered = DPSCDType.VelnetoCD;
                    else
                        CDTypeOrdered = PictureCDHelper.TypeOfCD;
                    // The CD is added with the type just chosen. A CD index print then follows
                    // either from the remembered or configured auto-add rule or, when no package
                    // is being applied, from the source's auto-include setting.
                    m_products.AddCDToOrder(CDTypeOrdered);

                    if (AddCDIndexPrintWhenCDAdded)
                    {
                        CDIndexPrintOrdered = true;
                    }
                    else
                    {
                        if (false == m_bSetByPackage)
                        {
                            if (OrderSettingsHelper.GetAutoCDIncludeIndexPrint(InputSource))
                            {
                                CDIndexPrintOrdered = true;
                            }
                        }
                    }
                }
                else
                {
                    // The index print is checked before it is removed so that adding a CD again
                    // can restore it; removal goes to the helper directly, which leaves the
                    // remembered flag set.
                    if (CDIndexPrintOrdered)
                    {
                        AddCDIndexPrintWhenCDAdded = true;
                    }
                    m_products.RemoveCDFromOrder();
                    m_products.RemoveCDIndexPrintFromOrder();
                }

                // Every CD change drops the package and sets DVD archive off.
                UnsetPicturePackage();
                DVDArchiveOrdered = false;
            }
        }


        /// <summary>
        /// Project capture orders hide the picture CD option.
        /// </summary>
        public bool PictureCDVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource)
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Write-only. With the Target CD option on, film, Film Drop and print scan get TargetCD,
        /// and other sources get TargetCD when RetailerCDHelper's type is RetailerCD or TargetCD
        /// and TargetCDWithThumbnails otherwise. With it off they get RetailerCD or
        /// RetailerCDHelper's type. Index print handling matches PictureCDOrdered.
        /// </summary>
        public bool RetailerCDOrdered
        {
            set
            {
                if (value)
                {
                    if (EnterOrderConfigHelper.IsTargetCDEnabled)
                    {
                        if (InputSource == InputSource.Film ||
                            InputSource == InputSource.FilmDrop ||
                            InputSource == InputSource.PrintScan)
                            CDTypeOrdered = DPSCDType.TargetCD;
                        else
                        {
                            DPSCDType bscdType = RetailerCDHelper.TypeOfCD;
                            if (DPSCDType.RetailerCD == bscdType || DPSCDType.TargetCD == bscdType)
                            {
                                CDTypeOrdered = DPSCDType.TargetCD;
                            }
                            else
                            {
                                CDTypeOrdered = DPSCDType.TargetCDWithThumbnails;
                            }
                        }
                    }
                    else
                    {
                        if (InputSource == InputSource.Film ||
                        InputSource == InputSource.FilmDrop ||
                        InputSource == InputSource.PrintScan)
                        CDTypeOrdered = DPSCDType.RetailerCD;
                        else
                        CDTypeOrdered = RetailerCDHelper.TypeOfCD;
                    }

                    m_products.AddCDToOrder(CDTypeOrdered);

                    if (AddCDIndexPrintWhenCDAdded)
                    {
                        CDIndexPrintOrdered = true;
                    }
                    else
                    {
                        if (false == m_bSetByPackage)
                        {
                            if (OrderSettingsHelper.GetAutoCDIncludeIndexPrint(InputSource))
                            {
                                CDIndexPrintOrdered = true;
                            }
                        }
                    }
                    // Here DVD archive is switched off only when a retailer CD is added.
                    DVDArchiveOrdered = false;
                }
                else
                {
                    if (CDIndexPrintOrdered)
                    {
                        AddCDIndexPrintWhenCDAdded = true;
                    }
                    m_products.RemoveCDFromOrder();
                    m_products.RemoveCDIndexPrintFromOrder();
                }

                UnsetPicturePackage();
            }
        }


        /// <summary>
        /// Visible when retailer CDs are enabled and the source is not project capture.
        /// </summary>
        public bool RetailerCDVisible
        {
            get
            {
                if (RetailerCDHelper.IsRetailerCDEnabled && InputSource != InputSource.DigitalProjectCapture)
                {
                    return true;
                }
                return false;
            }
        }


        public DPSCDType CDTypeOrdered
        {
            get { return m_eCDType; }
            set { m_eCDType = value; }
        }


        /// <summary>
        /// The finish is stored per source in OrderSettingsHelper, so after InputSource changes
        /// this shows that source's finish.
        /// </summary>
        public MediaSurface PrintFinishOrdered
        {
            get { return OrderSettingsHelper.GetPrintFinish(m_eInputSource); }
            set { OrderSettingsHelper.SetPrintFinish(m_eInputSource, value); }
        }


        public bool IndexPrintVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource)
                {
                    return false;
                }
                return true;
            }
        }


        public bool IndexPrintOrdered
        {
            get
            {
                // VirtualIndexPrintNotForCD-layout == AutoIPLayout == UltraIndexPrint
                //
                // The three products that refer to IndexPrint.
                // They are created from a file (productsetup.xml for VirtualIndexPrintNotForCD-layout)
                // (ProductSetup_NA.dll now for AutoIPLayout)
                // and the ProductDB for UltraIndexPrint.  We use VirtualIndexPrintNotForCD-layout
                // for SmartLab, AutoIPLayout for Film Drop, and
                // UltraIndexPrint only for the stock Kiosk software for when a customer
                // purchases a CD.
                //
                // Because they all do the same thing in the same way in the backend,
                // we can make this function work for either one when the order
                // is either on a SmartLab or a Film Drop.

                String indexPrintProduct = "VirtualIndexPrintNotForCD-layout"; // for SmartLab
                if (InputSource.FilmDrop == InputSource)
                {
                    indexPrintProduct = "AutoIPLayout"; // for Film Drop
                }
                else
                {
                    // Reading this outside Film Drop also zeroes AutoIPLayout through
                    // SetProductQuantity, which in turn drops the selected picture package unless
                    // one is being applied.
                    SetProductQuantity("AutoIPLayout", 0);
                }
                int nIndexPrintProductQuantity = GetProductQuantity(indexPrintProduct);
                return (nIndexPrintProductQuantity > 0);
            }

            set
            {
                // True orders one copy and false removes it; outside Film Drop, AutoIPLayout is
                // zeroed first so only the non Film Drop index product is used.
                int nQuantity = value ? 1 : 0;

                // VirtualIndexPrintNotForCD-layout == AutoIPLayout == UltraIndexPrint
                //
                // The three products that refer to IndexPrint.
                // They are created from a file (productsetup.xml for VirtualIndexPrintNotForCD-layout)
                // (ProductSetup_NA.dll now for AutoIPLayout)
                // and the ProductDB for UltraIndexPrint.  We use VirtualIndexPrintNotForCD-layout
                // for SmartLab, AutoIPLayout for Film Drop, and
                // UltraIndexPrint only for the stock Kiosk software for when a customer
                // purchases a CD.
                //
                // Because they all do the same thing in the same way in the backend,
                // we can make this function work for either one when the order
                // is either on a SmartLab or a Film Drop.

                String indexPrintProduct = "VirtualIndexPrintNotForCD-layout"; // for SmartLab
                if (InputSource.FilmDrop == InputSource)
                {
                    indexPrintProduct = "AutoIPLayout"; // for Film Drop
                }
                else
                {
                    SetProductQuantity("AutoIPLayout", 0);
                }
                SetProductQuantity(indexPrintProduct, nQuantity);

                UnsetPicturePackage();
            }
        }


        /// <summary>
        /// The getter reports the helper's CD index print flag. Setting true adds an index print
        /// matching CDTypeOrdered; setting false also clears the remembered auto-add flag, so a
        /// later CD will not bring the index print back.
        /// </summary>
        public bool CDIndexPrintOrdered
        {
            get { return m_products.CDIndexPrintHasBeenOrdered; }

            set
            {
                if (value)
                {
                    m_products.AddCDIndexPrintToOrder(CDTypeOrdered);
                }
                else
                {
                    AddCDIndexPrintWhenCDAdded = false;
                    m_products.RemoveCDIndexPrintFromOrder();
                }

                UnsetPicturePackage();
            }
        }


        /// <summary>
        /// Reading this for Film Drop or project capture hides the option and also removes any CD
        /// index print from the order; other sources show it only when config lets the user choose
        /// the CD index print.
        /// </summary>
        public bool CDIndexPrintVisible
        {
            get
            {
                bool bVisible = true;

                if (InputSource == InputSource.FilmDrop || InputSource.DigitalProjectCapture == InputSource)
                {
                    bVisible = false;
                    CDIndexPrintOrdered = false;
                }
                else
                {
                    EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                    bVisible = DPSCDIndexPrintOptions.UserCDIndexPrint == config.CDIndexPrintOption;
                }
                return bVisible;
            }
        }


        /// <summary>
        /// Visible for digital capture, completed orders and print scan when the DVD archive
        /// feature is on and PictureDVDArchive2 is available; for any other source, reading it also
        /// turns DVD archive off.
        /// </summary>
        public bool DVDArchiveVisible
        {
            get
            {
                bool bVisible = false;

                if (InputSource == InputSource.DigitalCapture ||
                    InputSource == InputSource.CompletedOrder ||
                    InputSource == InputSource.PrintScan)
                {
                    bVisible = ((PictureDVDHelper.PictureDVDArchiveEnabled) && (ProductSetupHelper.Instance.ProductAvailable("PictureDVDArchive2")));
                }
                else
                {
                    // Must at least set the visibility off explicitly
                    bVisible = false;
                    DVDArchiveOrdered = false;
                }

                return bVisible;
            }
        }


        /// <summary>
        /// Ordered when PictureDVDArchive2 has a positive quantity.
        /// </summary>
        public bool DVDArchiveOrdered
        {
            get
            {
                int nQuantity = GetProductQuantity("PictureDVDArchive2");
                if (nQuantity > 0)
                {
                    return true;
                }
                return false;
            }

            set
            {
                // Both CD setters end by setting DVDArchiveOrdered false, which zeroes
                // PictureDVDArchive2; they are called before the DVD quantity is set to 1 so the
                // archive is not removed again straight after being added. The cover print is
                // added with the archive.
                if (value)
                {
                    // Mutually exclusive with all CD/DVD options; must turn all of the others explicitly off.
                    RetailerCDOrdered = false;
                    PictureCDOrdered = false;
                    CDTypeOrdered = DPSCDType.PictureDVDArchive;
                    SetProductQuantity("PictureDVDArchive2", 1);
                    DVDCoverPrintOrdered = true;
                }
                else
                {
                    // Turning the archive off also removes the cover print and any CD index print.
                    SetProductQuantity("PictureDVDArchive2", 0);
                    DVDCoverPrintOrdered = false;
                    CDIndexPrintOrdered = false;
                }

                UnsetPicturePackage();
            }
        }


        /// <summary>
        /// The cover print follows the archive's visibility.
        /// </summary>
        public bool DVDCoverPrintVisible
        {
            get
            {
                return DVDArchiveVisible;
            }
        }


        /// <summary>
        /// Backed by the DVDCoverSheet quantity; setting it goes through SetProductQuantity, so the
        /// usual clamp and package clearing apply.
        /// </summary>
        public bool DVDCoverPrintOrdered
        {
            get
            {
                int nQuantity = GetProductQuantity("DVDCoverSheet");
                if (nQuantity > 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    SetProductQuantity("DVDCoverSheet", 1);
                }
                else
                {
                    SetProductQuantity("DVDCoverSheet", 0);
                }
                UnsetPicturePackage();
            }
        }


        /// <summary>
        /// Hidden for Film Drop and project capture orders.
        /// </summary>
        public bool FullImageVisible
        {
            get
            {
                if ((InputSource.FilmDrop == InputSource) || (InputSource.DigitalProjectCapture == InputSource))
                    return (false);
                return (true);
            }
        }


        /// <summary>
        /// Project capture orders label the product list with a Products resource key instead of
        /// Print Size.
        /// </summary>
        public String PrintSizeLabelKey
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource)
                {
                    return "FormEnterOrder.lblProducts";
                }
                return "FormEnterOrder.lblPrintSize";
            }
        }


        public string OrderNumber
        {
            get { return m_strOrderNumber; }
            set { m_strOrderNumber = value; }
        }


        public string FirstName
        {
            get { return m_strFirstname; }
            set { m_strFirstname = value; }
        }


        public string LastName
        {
            get { return m_strLastname; }
            set { m_strLastname = value; }
        }


        public string Phone1
        {
            get { return m_strPhone1; }
            set { m_strPhone1 = value; }
        }


        public string Email
        {
            get { return m_strEmail; }
            set { m_strEmail = value; }
        }


        /// <summary>
        /// A new PickupOptionsHelper is built for the current source on each read, so the name
        /// shown is the one saved for that source.
        /// </summary>
        public string PriorityUIName
        {
            get
            {
                PickupOptionsHelper eoSetting = new PickupOptionsHelper(m_eInputSource);
                return eoSetting.SelectedUIName;
            }
        }


        /// <summary>
        /// Preview is stored per source.
        /// </summary>
        public bool Preview
        {
            get { return (OrderSettingsHelper.GetPreview(m_eInputSource)); }
            set { OrderSettingsHelper.SetPreview(m_eInputSource, value); }
        }


        /// <summary>
        /// These read-only settings are looked up on every access for the current source.
        /// </summary>
        public bool BWFilm
        {
            get { return (OrderSettingsHelper.GetBWFilm(m_eInputSource)); }
        }


        public bool FrontPrint
        {
            get { return (OrderSettingsHelper.GetFrontPrint(m_eInputSource)); }
        }


        public bool RedEye
        {
            get { return (OrderSettingsHelper.GetRedEye(m_eInputSource)); }
        }


        public FilmScanResolution ScanResolution
        {
            get { return (OrderSettingsHelper.GetScanResolution(m_eInputSource)); }
        }


        public bool DigitalICE
        {
            get { return (OrderSettingsHelper.GetDigitalICE(m_eInputSource)); }
        }


        /// <summary>
        /// FilmOrderType and FilmDropOrderType read fixed sources, so Start can save both whatever
        /// source is current; RollType and FilmType below do the same.
        /// </summary>
        public OrderType FilmOrderType
        {
            get { return (OrderSettingsHelper.GetOrderType(InputSource.Film)); }
        }


        public OrderType FilmDropOrderType
        {
            get { return (OrderSettingsHelper.GetOrderType(InputSource.FilmDrop)); }
        }


        public FilmRollType RollType
        {
            get { return (OrderSettingsHelper.GetRollType(InputSource.Film)); }
        }


        public DPSFilmType FilmType
        {
            get { return (OrderSettingsHelper.GetFilmType(InputSource.FilmDrop)); }
        }


        /// <summary>
        /// Returns the resource key for the roll length. The film type is read for the current
        /// source, while the length always comes from the FilmDrop settings: 35mm with RollOf24
        /// gives FormOrderSettings.24, APS Classic gives FormOrderSettings.15. Any other type or
        /// length gives an empty string.
        /// </summary>
        public String FilmLength
        {
            get
            {
                if (OrderSettingsHelper.GetFilmType(m_eInputSource) == DPSFilmType._35mm)
                {
                    switch (OrderSettingsHelper.Get35mmFilmLength(InputSource.FilmDrop))
                    {
                    case DPS35mmFilmLength.RollOf12:
                        return "FormOrderSettings.12";
                    case DPS35mmFilmLength.RollOf24:
                        return "FormOrderSettings.24";
                    case DPS35mmFilmLength.RollOf36:
                        return "FormOrderSettings.36";
                    }
                }
                else if (OrderSettingsHelper.GetFilmType(m_eInputSource) == DPSFilmType.APS)
                {
                    switch (OrderSettingsHelper.GetAPSFilmLength(InputSource.FilmDrop))
                    {
                    case DPSAPSFilmLength.Classic:
                        return "FormOrderSettings.15";
                    case DPSAPSFilmLength.Advantix:
                        return "FormOrderSettings.25";
                    case DPSAPSFilmLength.Nikon:
                        return "FormOrderSettings.40";
                    }
                }
                return "";
            }
        }


        /// <summary>
        /// KPT settings are kept separately for film, Film Drop, digital capture and print scan;
        /// Start saves and RecallBtnClicked restores all four.
        /// </summary>
        public ImageProcessing FilmKPT
        {
            get { return (OrderSettingsHelper.GetKPT(InputSource.Film)); }
        }


        public ImageProcessing FilmDropKPT
        {
            get { return (OrderSettingsHelper.GetKPT(InputSource.FilmDrop)); }
        }


        public ImageProcessing DigitalKPT
        {
            get { return (OrderSettingsHelper.GetKPT(InputSource.DigitalCapture)); }
        }


        public ImageProcessing BatchScanKPT
        {
            get { return (OrderSettingsHelper.GetKPT(InputSource.PrintScan)); }
        }


        /// <summary>
        /// Image selection for digital capture and completed orders; Start uses DigitalImageSelect
        /// to skip the selection screen when all images are wanted.
        /// </summary>
        public DPSImageSelection DigitalImageSelect
        {
            get { return (OrderSettingsHelper.GetImageSelection(InputSource.DigitalCapture)); }
            set { OrderSettingsHelper.SetImageSelection(InputSource.DigitalCapture, value); }
        }


        public DPSImageSelection ArchiveImageSelect
        {
            get { return (OrderSettingsHelper.GetImageSelection(InputSource.CompletedOrder)); }
            set { OrderSettingsHelper.SetImageSelection(InputSource.CompletedOrder, value); }
        }


        /// <summary>
        /// For Film Drop the getter derives the button from the saved processing package and stores
        /// it in m_strPicturePackage; an unrecognised package leaves the stored name unchanged. For
        /// other sources it returns the last name set.
        /// </summary>
        public String PicturePackageButton
        {
            get
            {
                if (InputSource.FilmDrop == m_eInputSource)
                {
                    switch (OrderSettingsHelper.GetProcessingPackage(InputSource.FilmDrop))
                    {
                    default:
                        break;

                    case DPSProcessingPackage.Basic:
                        m_strPicturePackage = ppBtnBasic;
                        break;

                    case DPSProcessingPackage.Premium:
                        m_strPicturePackage = ppBtnPremium;

                        break;

                    case DPSProcessingPackage.PremiumPlus:
                        m_strPicturePackage = ppBtnPremiumPlus;
                        break;
                    }
                }
                else
                {
                    // Can't get the package selected from a hashtable of values.
                    // We could iterate through all the values and see if they match the values in the hashtable,
                    // but it is probably cheaper to save off the package that we used last than to iterate
                    // through all of the values over and over.

                    // So do nothing, because the last package is in m_strPicturePackage.
                }

                return (m_strPicturePackage);
            }

            // Setting null only clears the selection; UnsetPicturePackage deselects this way.
            set
            {
                m_strPicturePackage = value;
                if (null == m_strPicturePackage)
                {
                    return;
                }

                // For Film Drop the button maps straight to a processing package; an unknown name
                // changes no setting.
                if (InputSource.FilmDrop == m_eInputSource)
                {
                    switch (m_strPicturePackage)
                    {
                    case ppBtnBasic:
                        OrderSettingsHelper.SetProcessingPackage(InputSource.FilmDrop,
                                                                    DPSProcessingPackage.Basic);
                        break;

                    case ppBtnPremium:
                        OrderSettingsHelper.SetProcessingPackage(InputSource.FilmDrop,
                                                                    DPSProcessingPackage.Premium);
                        break;

                    case ppBtnPremiumPlus:
                        OrderSettingsHelper.SetProcessingPackage(InputSource.FilmDrop,
                                                                    DPSProcessingPackage.PremiumPlus);
                        break;
                    }
                }
                else
                {
                    // Other sources load the package's settings: the name is split on '_' and the
                    // part after it is the index, so btnPackage_1 reads package 1. Products are
                    // reset first, then each value is applied with m_bSetByPackage raised so those
                    // changes do not clear the package being applied.
                    m_bSetByPackage = true;
                    String[] arrVals = m_strPicturePackage.Split(new Char[] { '_' });
                    int pkgIndex = Convert.ToInt32(arrVals[1]);
                    Hashtable pkgVals = m_packageCfg.GetPicturePackageValues(pkgIndex);
                    m_log.LogDebug("Got package {0} from the config file.", pkgVals["PackageDescription"]);

                    m_products.ResetForNewOrder(false);

                    // Hashtable enumeration order is not defined, so package entries are applied
                    // in no fixed order.
                    foreach (DictionaryEntry kvp in pkgVals)
                    {
                        SetPicturePackageValue((String)kvp.Key, (String)kvp.Value);
                    }
                    m_bSetByPackage = false;
                }
            }
        }


        /// <summary>
        /// Film Drop returns the three fixed label keys padded with three empty entries; other
        /// sources return one configured package description per package.
        /// </summary>
        public string[] PicturePackageNames
        {
            get
            {
                if (InputSource.FilmDrop == InputSource)
                {
                    // the field didn't get initialized properly -- this will fix it;
                    string[] shortArr = {strLabelPremiumPlus, 
                                         strLabelPremium, 
                                         strLabelBasic, 
                                         "",
                                         "",
                                         ""};
                    return shortArr;
                }
                if (null == m_strPackageNames)
                {
                    string[] packageNames = m_packageCfg.PackageNames;
                    m_strPackageNames = new string[packageNames.Length];

                    for (int n = 0; n < packageNames.Length; n++)
                    {
                        Hashtable pkgVals = m_packageCfg.GetPicturePackageValues(n);
                        m_strPackageNames[n] = (String)pkgVals["PackageDescription"];
                    }
                }
                return m_strPackageNames;
            }
        }


        /// <summary>
        /// Button label keys per configured package, falling back to
        /// FormEnterOrder.lblPicturePackageSubst when a package has no PackageButton entry; Film
        /// Drop gets the same fixed list as PicturePackageNames.
        /// </summary>
        public string[] PicturePackageButtonNames
        {
            get
            {
                if (InputSource.FilmDrop == InputSource)
                {
                    // the field didn't get initialized properly -- this will fix it;
                    string[] shortArr = {strLabelPremiumPlus, 
                                         strLabelPremium, 
                                         strLabelBasic, 
                                         "",
                                         "",
                                         ""};
                    return shortArr;
                }
                if (null == m_strPackageButtonNames)
                {
                    string[] packageNames = m_packageCfg.PackageNames;
                    m_strPackageButtonNames = new string[packageNames.Length];

                    for (int n = 0; n < packageNames.Length; n++)
                    {
                        Hashtable pkgVals = m_packageCfg.GetPicturePackageValues(n);
                        if (pkgVals.Contains("PackageButton"))
                        {
                            m_strPackageButtonNames[n] = (String)pkgVals["PackageButton"].ToString();
                        }
                        else
                        {
                            m_strPackageButtonNames[n] = "FormEnterOrder.lblPicturePackageSubst";
                        }
                    }
                }
                return m_strPackageButtonNames;
            }
        }


        /// <summary>
        /// Reads a package's InputSource entry, matched case-insensitively; a missing or
        /// unparseable entry yields DigitalCapture.
        /// </summary>
        public InputSource PicturePackageInputSource(int pkgIndex)
        {
            InputSource pkgInputSource = InputSource.DigitalCapture;

            try
            {
                // inputsource
                string sValue = GetPicturePackageValue(pkgIndex, orderAttribInputSource);
                pkgInputSource = (InputSource)Enum.Parse(typeof(InputSource), sValue, true);
            }
            catch (Exception)
            {
            }

            return pkgInputSource;
        }


        /// <summary>
        /// Maps product name to quantity for one package from entries whose key contains Quantity:
        /// 4x6Quantity becomes 4x6 and Quantity:8x10 becomes 8x10, with zero quantities skipped.
        /// IndexPrintQuantity and CDQuantity also match, giving IndexPrint and CD. A value that
        /// does not parse ends the scan and returns what was collected so far.
        /// </summary>
        public Hashtable PicturePackageOutputList(int pkgIndex)
        {
            Hashtable htOutputList = new Hashtable();

            try
            {
                Hashtable pkgVals = m_packageCfg.GetPicturePackageValues(pkgIndex);
                foreach (DictionaryEntry kvp in pkgVals)
                {
                    // if product quantity
                    if (false == kvp.Key.ToString().Contains("Quantity"))
                        continue;

                    // productname
                    string strProductName = kvp.Key.ToString().Replace("Quantity", "");
                    if (strProductName.Contains(":"))
                        strProductName = strProductName.Replace(":", "");

                    // quantity
                    string strProductQuantity = kvp.Value.ToString();

                    if (int.Parse(strProductQuantity) > 0)
                        htOutputList.Add(strProductName, kvp.Value);
                }
            }
            catch (Exception)
            {
            }

            return htOutputList;
        }


        /// <summary>
        /// Reading the list also switches the product helper to the Film Drop or project product
        /// set for the current source.
        /// </summary>
        public string[] PrintProductIDList
        {
            get
            {
                m_products.UseFilmDropProducts = (InputSource.FilmDrop == InputSource);
                m_products.UseDigitalProjectProducts = (InputSource.DigitalProjectCapture == InputSource);
                return m_products.OrderEntryPrintProducts;
            }

        }


        /// <summary>
        /// Project capture uses the helper's order entry list; other sources merge the displayed
        /// products of each category named in the comma-separated CategoriesForPrintSizes value, in
        /// display order. An exception while reading the config returns null; a failing category is
        /// logged inside AddEnabledProducts and skipped.
        /// </summary>
        public string[] ExpandedPrintProductIDList
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource)
                {
                    m_products.UseDigitalProjectProducts = true;
                    return (m_products.OrderEntryPrintProducts);
                }

                string[] rgProducts = null;
                List<string> arProductsEnabled = new List<string>();
                try
                {
                    string strCategories = Cfg.GetString(pathEnterOrder, "CategoriesForPrintSizes");
                    string[] rgCategories = strCategories.Split(',');
                    foreach (string strCategory in rgCategories)
                    {
                        AddEnabledProducts(arProductsEnabled, strCategory);
                    }

                    rgProducts = arProductsEnabled.ToArray();
                }
                catch (System.Exception ex)
                {
                    m_log.LogErr("Exception occurred while getting the list of enabled products. {0}", ex.ToString());
                    rgProducts = null;
                }
                return (rgProducts);
            }
        }


        /// <summary>
        /// Inserts each displayed product of the category in ascending display order, skipping
        /// products already listed and those with a negative display order. With products at orders
        /// 1 and 3 listed, one at order 2 goes between them, and another at order 3 goes after the
        /// existing 3.
        /// </summary>
        private void AddEnabledProducts(List<string> lstProductsEnabled, string strCategory)
        {
            try
            {
                List<string> arProducts = m_products.GetDisplayedProductsByCategory(strCategory);
                foreach (string strProduct in arProducts)
                {
                    // Checking lstProductsEnabled safe-guard to prevent any duplicates.
                    if (false == lstProductsEnabled.Contains(strProduct))
                    {
                        // Sort list in lstProductsEnabled
                        int nDisplayOrder = m_products.GetDisplayOrder(strProduct);
                        if (nDisplayOrder >= 0)
                        {
                            bool bAdded = false;
                            foreach (string strProductEnabled in lstProductsEnabled)
                            {
                                if (m_products.GetDisplayOrder(strProductEnabled) > nDisplayOrder)
                                {
                                    // The insert is followed at once by break, so the enumerator
                                    // is never advanced after the list changes.
                                    lstProductsEnabled.Insert(lstProductsEnabled.IndexOf(strProductEnabled), strProduct);
                                    bAdded = true;
                                    break;
                                }
                            }
                            if (false == bAdded)
                            {
                                lstProductsEnabled.Add(strProduct);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("Exception occured while adding products to the list of products to display on the Order Entry screen. {0}", ex.ToString());
            }
        }


        /// <summary>
        /// Returns a new list on each read, holding the helper's ordered product keys.
        /// </summary>
        public List<String> OrderedProductIDList
        {
            get
            {
                List<String> lstOrderedProducts = new List<string>();
                foreach (string product in m_products.OrderedProducts)
                {
                    lstOrderedProducts.Add(product);
                }
                return lstOrderedProducts;
            }
        }


        public bool IsOrderedProductListVisible
        {
            get
            {
                return (true);
            }
        }


        /// <summary>
        /// Film Drop always reports an index print as available, project capture never; other
        /// sources ask the helper.
        /// </summary>
        public bool AnyIndexPrintAvailable
        {
            get
            {
                if (InputSource.FilmDrop == m_eInputSource)
                {
                    return (true);
                }
                else if (InputSource.DigitalProjectCapture == m_eInputSource)
                {
                    return (false);
                }
                return (m_products.AnyIndexPrintAvailable);
            }
        }


        /// <summary>
        /// The product set flags are set first so InitializeProductProperties works on the set for
        /// the current source.
        /// </summary>
        public void DetermineProductAvailability()
        {
            m_products.UseFilmDropProducts = (InputSource.FilmDrop == InputSource);
            m_products.UseDigitalProjectProducts = (InputSource.DigitalProjectCapture == InputSource);
            m_products.InitializeProductProperties();
        }


        public bool HasRecallInfo
        {
            get { return m_bHasRecallInfo; }
        }


        /// <summary>
        /// Film Drop orders sent to DLS and project capture orders never offer white borders;
        /// otherwise the white border feature switch decides.
        /// </summary>
        public bool WhiteBordersOffered
        {
            get
            {
                if(InputSource.FilmDrop == m_eInputSource)
                {
                    if (LabUploadHelper.EnableLabUpload)
                    {
                        if (LabUploadHelper.WhichLabEnabled.Equals(FormEnterOrderController.destDLS))
                        {
                            return (false);
                        }
                    }
                }
                if (InputSource.DigitalProjectCapture == m_eInputSource)
                {
                    return false;
                }
                return (WhiteBorderHelper.WhiteBorderEnabled);
            }
        }


        public bool WhiteBordersRequested
        {
            get { return m_bWhiteBordersRequested; }
            set { m_bWhiteBordersRequested = value; }
        }


        /// <summary>
        /// Offered when at least one ordered product can print the full image; never for project
        /// capture.
        /// </summary>
        public bool FullImageAvailable
        {
            get
            {
                if (InputSource.DigitalProjectCapture == m_eInputSource)
                {
                    return false;
                }
                bool _bAvailable = false;
                foreach (string product in m_products.OrderedProducts)
                {
                    if (m_products.IsProductPrintFullImageable(product))
                    {
                        _bAvailable = true;
                        break;
                    }
                }
                return (_bAvailable);
            }
        }


        public bool FullImageRequested
        {
            get { return m_bFullImageRequested; }
            set { m_bFullImageRequested = value; }
        }


        public bool WhiteBorderPrintsInOrder
        {
            get { return (m_products.WhiteBorderablePrintHasBeenOrdered); }
        }


        public bool FileExportOffered
        {
            get
            {
                // File Export is not offered for Film Drop or Digital Project Capture orders.
                FileFolderDeviceHelper fileExportCfg = new FileFolderDeviceHelper();
                bool bOffer = fileExportCfg.FileExportEnabled;
                if (m_eInputSource == InputSource.FilmDrop || m_eInputSource == InputSource.DigitalProjectCapture)
                {
                    bOffer = false;
                }
                return (bOffer);
            }
        }


        /// <summary>
        /// Backed by the PictureExchange quantity; the setter writes 1 or 0 to the helper directly,
        /// so it neither clamps nor clears the picture package. CreateShoppingCart gives this
        /// product an export directory named after the order number.
        /// </summary>
        public bool FileExportRequested
        {
            get
            {
                int nQuantity = m_products.GetProductQuantity("PictureExchange");
                bool bRequest = (nQuantity > 0) ? true : false;
                return (bRequest);
            }

            set
            {
                int nQuantity = (value == true) ? 1 : 0;
                m_products.SetProductQuantity("PictureExchange", nQuantity);
            }
        }


        /// <summary>
        /// Offered when the poster category has any available product, and never for Film Drop.
        /// </summary>
        public bool PosterOffered
        {
            get
            {
                if (m_eInputSource == InputSource.FilmDrop)
                {
                    return (false);
                }
                List<string> arProducts = m_products.GetProductsAvailableByCategory(ProductSetupHelper.CAT_Poster);
                int nCount = arProducts.Count;
                return (nCount > 0);
            }
        }


        /// <summary>
        /// Unlike PosterOffered, which needs an available poster product, visibility only needs the
        /// poster category enabled; both are false for Film Drop.
        /// </summary>
        public bool PosterVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource || InputSource.FilmDrop == InputSource)
                {
                    return false;
                }
                bool bVisible = m_products.IsCategoryEnabled(ProductSetupHelper.CAT_Poster);
                return (bVisible);
            }
        }


        public bool PosterInOrder
        {
            get { return (m_products.PosterPrintHasBeenOrdered); }
        }


        public void PosterButtonClicked()
        {
            Navigate("selectPosters");
        }


        public bool EnlargementOffered
        {
            get
            {
                if (m_eInputSource == InputSource.FilmDrop)
                {
                    return (false);
                }
                return (m_products.AnyProductAvailable(ProductSetupHelper._EnlargementList));
            }
        }


        /// <summary>
        /// Visible when DestinationMgr reports at least one of the three enlargement destinations
        /// enabled; if the enabled list cannot be read, it is hidden.
        /// </summary>
        public bool EnlargementVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource || InputSource.FilmDrop == InputSource)
                {
                    return false;
                }
                // Check Kiosk Views to see which ones are enabled...
                // We will display the enlargements on the MDS if one or more of the three Enlargement products are enabled.
                string [] DestinationArray = { "EnlargementLP", "LustreEnlargementLP", "MatteEnlargementLP" };
                StringCollection scDestinationEnabled = new StringCollection();
                if (!DestinationMgr.Mgr.DestinationEnabled(out scDestinationEnabled))
                    return false;
                foreach (string destination in DestinationArray)
                {
                    if (scDestinationEnabled.Contains(destination))
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        public bool EnlargementInOrder
        {
            get { return (m_products.HasProductBeenOrdered(ProductSetupHelper.CAT_Enlargement)); }
        }


        public void EnlargementButtonClicked()
        {
            Navigate("selectEnlargement");
        }


        public bool FiveInchPrintOffered
        {
            get
            {
                if (m_eInputSource == InputSource.FilmDrop)
                {
                    return (false);
                }
                return (m_products.AnyProductAvailable(ProductSetupHelper._5InchPrintProductIDList));
            }
        }


        /// <summary>
        /// Hidden for project capture and Film Drop; otherwise any one of the three thermal
        /// destinations makes 5 inch prints visible.
        /// </summary>
        public bool FiveInchPrintVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource || InputSource.FilmDrop == InputSource)
                {
                    return false;
                }
                return (DestinationMgr.Mgr.IsEnabledThermalDestination("5x7ThermalLP")
                        || DestinationMgr.Mgr.IsEnabledThermalDestination("6950SlittingLP") // Set for 5R and 4RX2
                        || DestinationMgr.Mgr.IsEnabledThermalDestination("6950LP")); // Always set with 5x7Thermal, but we will transfer to 5x7 Thermal LP automatically
            }
        }


        public bool FiveInchPrintInOrder
        {
            get { return (m_products.HasProductBeenOrdered(ProductSetupHelper.CAT_5InchPrint)); }
        }


        public void FiveInchPrintButtonClicked()
        {
            Navigate("select5InchPrint");
        }


        public bool SquarePrintsOffered
        {
            get
            {
                if (m_eInputSource == InputSource.FilmDrop)
                {
                    return (false);
                }
                return (m_products.AnyProductAvailable(ProductSetupHelper._SquarePrintsProductIDList));
            }
        }


        /// <summary>
        /// Hidden for project capture and Film Drop; otherwise any one of four thermal destinations
        /// makes square prints visible.
        /// </summary>
        public bool SquarePrintsVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource || InputSource.FilmDrop == InputSource)
                {
                    return false;
                }
                if (DestinationMgr.Mgr.IsEnabledThermalDestination("5x7ThermalLP")
                    || DestinationMgr.Mgr.IsEnabledThermalDestination(dest68xxLP)
                    || DestinationMgr.Mgr.IsEnabledThermalDestination("8XXXLP")
                    || DestinationMgr.Mgr.IsEnabledThermalDestination("6950SlittingLP"))
                {
                    return true;
                }
                return false;
            }
        }


        public bool SquarePrintsInOrder
        {
            get { return (m_products.HasProductBeenOrdered(ProductSetupHelper.CAT_SquarePrints)); }
        }


        public void SquarePrintsButtonClicked()
        {
            Navigate("selectSquarePrints");
        }


        /// <summary>
        /// Not offered for film or Film Drop, or when a different ID photo product is already
        /// ordered. The available count must also equal the count from GetProductsByCategory with
        /// true, and the option is withdrawn when that count and the number of enabled countries
        /// are both zero.
        /// </summary>
        public bool PhotoIDOffered
        {
            get
            {
                if (InputSource == InputSource.FilmDrop || InputSource == InputSource.Film)
                {
                    return (false);
                }
                // If some other Photo ID product has been selected, don't offer it.
                if (m_products.HasAnyOtherProductBeenOrdered(ProductSetupHelper.CAT_IDPhoto))
                {
                    return false;
                }
                List<string> arEnabledPhotoProducts = m_products.GetProductsAvailableByCategory(ProductSetupHelper.CAT_IDPhoto);
                int nCountEnabled = arEnabledPhotoProducts.Count;
                int nCount = m_products.GetProductsByCategory(ProductSetupHelper.CAT_IDPhoto, true).Count;
                if (nCountEnabled != nCount)
                {
                    return (false);
                }
                int nNumCountries = IDPhotoHelper.Instance.GetEnabledCountries(true).Count;
                if ((nCountEnabled == 0) && (nNumCountries == 0))
                {
                    return (false);
                }
                return (true);
            }
        }


        /// <summary>
        /// Visibility follows the ID photo helper's Enabled switch, except for project capture and
        /// Film Drop.
        /// </summary>
        public bool PhotoIDVisible
        {
            get
            {
                if (InputSource.DigitalProjectCapture == InputSource || InputSource.FilmDrop == InputSource)
                {
                    return false;
                }
                bool bVisible = IDPhotoHelper.Instance.Enabled;
                return (bVisible);
            }
        }


        public bool PhotoIDInOrder
        {
            get { return (m_products.HasProductBeenOrdered(ProductSetupHelper.CAT_IDPhoto)); }
        }


        public void PhotoIDButtonClicked()
        {
            Navigate("selectPhotoIDs");
        }


        /// <summary>
        /// The claim check number is stored in m_strExternalOrderNumber and sent as
        /// ExternalOrderNumber on both kinds of cart.
        /// </summary>
        public String ClaimCheckNumber
        {
            get { return m_strExternalOrderNumber; }
            set { m_strExternalOrderNumber = value; }
        }
        #endregion

        #region private calcProps
        /// <summary>
        /// True when any small format, D-print or 5 inch product has a positive quantity; errors
        /// are logged and count as nothing ordered.
        /// </summary>
        private bool SmallFormatPrintOrdered
        {
            get
            {
                try
                {
                    // Check Small format
                    List<string> rgProducts = m_products.GetProductsByCategory(ProductSetupHelper.CAT_SmallFormat);
                    foreach (String product in rgProducts)
                    {
                        if (m_products.GetProductQuantity(product) > 0)
                        {
                            return (true);
                        }
                    }

                    // Check D-prints
                    rgProducts = m_products.GetProductsByCategory(ProductSetupHelper.CAT_DPrints);
                    foreach (String product in rgProducts)
                    {
                        if (m_products.GetProductQuantity(product) > 0)
                        {
                            return (true);
                        }
                    }

                    // Check 5Inch
                    rgProducts = m_products.GetProductsByCategory(ProductSetupHelper.CAT_5InchPrint);
                    foreach (String product in rgProducts)
                    {
                        if (m_products.GetProductQuantity(product) > 0)
                        {
                            return (true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_log.LogErr("Exception occurred while determining if a small format print is ordered. {0}", ex.ToString());
                }

                return (false);
            }
        }


        /// <summary>
        /// True when any large format product has a positive quantity; exceptions are not caught
        /// here, and DisablePrintFinishOptions catches them.
        /// </summary>
        private bool LargeFormatPrintOrdered
        {
            get
            {
                List<string> rgProducts = m_products.GetProductsByCategory(ProductSetupHelper.CAT_LargeFormat);

                foreach (String product in rgProducts)
                {
                    if (m_products.GetProductQuantity(product) > 0)
                    {
                        return (true);
                    }
                }

                return (false);
            }
        }
        #endregion

        #region private calc methods
        /// <summary>
        /// Builds the cart for every source except Film Drop: creates an Order business object in
        /// the DPS slot database, stores cart and order in State, copies order, customer and
        /// product attributes, writes priority and preview onto the order row and starts the order
        /// on flow. Any failure is logged and returns false.
        /// </summary>
        private bool CreateShoppingCart()
        {
            PickupOptionsHelper eoPickupOptions;
            EnterOrderConfigHelper eoConfig;
            ShoppingCart cart;
            IBOFactory boFactory;
            object objID;
            IBusinessObj boOrder;

            try
            {
                eoPickupOptions = new PickupOptionsHelper(m_eInputSource);
                eoConfig = new EnterOrderConfigHelper();
                cart = new ShoppingCart();
                boFactory = new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.DPSSlot));

                // create an order bo
                boOrder = boFactory.CreateBO("Order", out objID);

                // save the cart for future use
                string strKey = "scOrderEntryShoppingCart_" + ((int)(boOrder.Id)).ToString();
                // The cart is stored under a key ending in the order id, such as
                // scOrderEntryShoppingCart_57 for order 57, and the business object under
                // objBoOrder.
                State[strKey] = cart;
                State["objBoOrder"] = boOrder;

                // Setup the order attributes
                cart.SetAttribute(orderAttribOrderNumber, m_strOrderNumber);
                cart.SetAttribute(orderAttribPackageName, "");
                cart.SetAttribute(orderAttribPackageID, 0);
                cart.SetAttribute(orderAttribPreview, OrderSettingsHelper.GetPreview(m_eInputSource));
                cart.SetAttribute(orderAttribOriginator, eoConfig.GetOriginatingClientID(EnterOrderConfigHelper.CLIENTID_DEFAULT));
                cart.SetAttribute(orderAttribRedEye, OrderSettingsHelper.GetRedEye(m_eInputSource));

                // PrintFullImageRequested is present in State only when full image was requested,
                // so readers can test for the key.
                if (FullImageRequested)
                {
                    if (false == State.Contains("PrintFullImageRequested"))
                    {
                        State.Add("PrintFullImageRequested", FullImageRequested);
                    }
                    else
                    {
                        State["PrintFullImageRequested"] = FullImageRequested;
                    }
                }
                else
                {
                    State.Remove("PrintFullImageRequested");
                }

                // A DVD cover print in the order makes ShowPreviewCompositionForm present in
                // State; otherwise the key is removed.
                if (DVDCoverPrintOrdered)
                {
                    if (State.Contains("ShowPreviewCompositionForm"))
                    {
                        State["ShowPreviewCompositionForm"] = true;
                    }
                    else
                    {
                        State.Add("ShowPreviewCompositionForm", true);
                    }
                }
                else
                {
                    if (State.Contains("ShowPreviewCompositionForm"))
                    {
                        State.Remove("ShowPreviewCompositionForm");
                    }
                }

                // The flags combine two choices, each with one bit for yes and one for no: 0x01
                // front print or 0x02 none, plus 0x04 back print enabled or 0x08 not. Front print
                // on and back print off gives 0x01 + 0x08 = 9.
                int nFlags = 0;
                if (OrderSettingsHelper.GetFrontPrint(m_eInputSource))
                {
                    nFlags += 0x01;
                }
                else
                {
                    nFlags += 0x02;
                }
                if (BackPrintSetupHelper.BackPrintEnabled)
                {
                    nFlags += 0x04;
                }
                else
                {
                    nFlags += 0x08;
                }
                cart.SetAttribute(orderAttribFlags, nFlags);

                // input-specific info
                switch (m_eInputSource)
                {
                // Each source writes its own input attributes; film adds scan resolution, order
                // type, DICE and roll type, while completed orders carry only the input source. An
                // unknown source is logged and the cart is still built.
                case InputSource.DigitalCapture:
                    cart.SetAttribute(orderAttribKptProcessing, OrderSettingsHelper.GetKPT(InputSource.DigitalCapture));
                    // Bug 1546 screen of death. MediaMisc requires Input source of type InputSource.DigitalCapture for split job
                    cart.SetAttribute(orderAttribInputSource, InputSource.DigitalCapture);
                    break;

                case InputSource.PrintScan:
                    cart.SetAttribute(orderAttribInputSource, InputSource.PrintScan);
                    cart.SetAttribute(orderAttribKptProcessing, OrderSettingsHelper.GetKPT(InputSource.PrintScan));
                    break;

                case InputSource.Film:
                    cart.SetAttribute(orderAttribKptProcessing, OrderSettingsHelper.GetKPT(InputSource.Film));
                    cart.SetAttribute(orderAttribInputSource, InputSource.Film);
                    cart.SetAttribute(orderAttribScanRes, OrderSettingsHelper.GetScanResolution(InputSource.Film));
                    cart.SetAttribute(orderAttribOrderType, OrderSettingsHelper.GetOrderType(InputSource.Film));
                    cart.SetAttribute(orderAttribDICE, OrderSettingsHelper.GetDigitalICE(InputSource.Film));
                    cart.SetAttribute(orderAttribRollType, OrderSettingsHelper.GetRollType(InputSource.Film));
                    break;

                case InputSource.CompletedOrder:
                    cart.SetAttribute(orderAttribInputSource, InputSource.CompletedOrder);
                    break;

                case InputSource.DigitalProjectCapture:
                    cart.SetAttribute(orderAttribInputSource, InputSource.DigitalProjectCapture);
                    cart.SetAttribute(orderAttribKptProcessing, OrderSettingsHelper.GetKPT(InputSource.DigitalProjectCapture));
                    break;

                default:
                    m_log.LogErr("Unknown InputSource encountered (" + m_eInputSource.ToString() + ") -- code is out of date!");
                    break;
                }
                cart.SetAttribute(orderAttribPriority, eoPickupOptions.SelectedPriority);

                // set all the customer info
                cart.SetCustomerAttribute(custAttribFirstname, m_strFirstname);
                cart.SetCustomerAttribute(custAttribLastname, m_strLastname);
                cart.SetCustomerAttribute(custAttribPhone, m_strPhone1);
                cart.SetCustomerAttribute(custAttribEmail, m_strEmail);

                // Set the ClaimCheckNumber as an attribute.
                cart.SetAttribute(orderAttribExtOrderNum, m_strExternalOrderNumber);

                // The archive flags start as "contains none" and "contains only an archive", and
                // the product loop updates them: an archive CD plus DVDCoverSheet leaves ONLY
                // true, while adding any print sets it false. Index print products never change
                // ONLY. Values are stored as bool strings.
                State["ThisOrderHasAnArchiveCDInIt"] = false.ToString();
                State["ThisOrderONLYHasAnArchiveCDInIt"] = true.ToString();
                // The source name is also kept in State under InputSource.
                State[orderAttribInputSource] = m_eInputSource.ToString();

                // set all the product info
                foreach (string productKey in m_products.OrderedProducts)
                {
                    string strProductTag = productKey;
                    string strProductModifier = "";
                    string strProductDestinationTag = "";
                    // Product keys can carry a media surface after '|': for 4x6|Matte the tag is
                    // 4x6 and the modifier Matte, which is parsed as a MediaSurface name below.
                    if (productKey.Contains("|"))
                    {
                        strProductTag = productKey.Substring(0, productKey.IndexOf("|"));
                        strProductModifier = productKey.Substring(productKey.IndexOf("|") + 1, productKey.Length - (productKey.IndexOf("|") + 1));
                    }

                    if ((m_products.IsCDproduct(strProductTag) || m_products.IsDVDproduct(strProductTag))
                        && m_products.IsArchiveProduct(strProductTag))
                    {
                        State["ThisOrderHasAnArchiveCDInIt"] = true.ToString();
                    }
                    else if (!m_products.IsIndexPrintProduct(strProductTag) && (strProductTag != "DVDCoverSheet"))
                    {
                        State["ThisOrderONLYHasAnArchiveCDInIt"] = false.ToString();
                    }

                    ProductInfo product;
                    bool bCanvas = false;
                    bool bIsPoster = false;
                    string strCanvasPosterTag = strProductTag;
                    // Any tag containing Poster is treated as a poster. When the canvas poster
                    // printer is configured and canvas mode is on, Poster in the tag becomes
                    // CanvasPoster and the surface is professional canvas; otherwise posters are
                    // matte.
                    if (strProductTag.Contains("Poster"))
                    {
                        bIsPoster = true;
                        if (PrinterConfigurationHelper.CanvasPosterLP && PrinterConfigurationHelper.CanvasMode)
                        {
                            bCanvas = true;
                            strCanvasPosterTag = strCanvasPosterTag.Replace("Poster", "CanvasPoster");
                        }
                    }
                    product = new ProductInfo(strCanvasPosterTag);
                    // The quantity is looked up with the full key, including any '|' modifier,
                    // while the ProductInfo is built from the bare tag.
                    product.NumberOfCopies = m_products.GetProductQuantity(productKey);

                    // in the past all print product were submitted to the cart with id of DPSServices.Kiosk.  
                    // This caused lab harvester issues because the cart itself did not have its originator id set to DPSServices.Kiosk.  
                    // getting around this by having the product attribute set properly to DPSServices.Kiosk and leaving the cart as is would cause a split
                    // case issue with convtolabharvestformat not being able to find the correct description for interpreting original surface.  
                    // since they had been set to DPSServices.Kiosk anyway, it's those that will be set to DPSServices.OrderEntry
                    product.SetAttribute("creatorid", EnterOrderConfigHelper.DPS_ORDERENTRY);
                    if (bIsPoster)
                    {
                        if (bCanvas)
                        {
                            // wide borders
                            product.SetAttribute("mediasurface", MediaSurface.ProfessionalCanvas);
                        }
                        else
                        {
                            product.SetAttribute("mediasurface", MediaSurface.Matte);
                        }
                    }
                    else if (strProductModifier.Length > 0)
                    {
                        // A surface in the key sets the surface and picks the destination for that
                        // surface; products without one use the source's print finish.
                        product.SetAttribute("mediasurface", (MediaSurface)Enum.Parse(typeof(MediaSurface), strProductModifier));
                        strProductDestinationTag = ProductInfoHelper.Instance.GetProductDestination(strProductTag, (MediaSurface)Enum.Parse(typeof(MediaSurface), strProductModifier));
                    }
                    else
                    {
                        product.SetAttribute("mediasurface", OrderSettingsHelper.GetPrintFinish(m_eInputSource));
                    }
                    // Without a surface-specific destination, the destination for
                    // MediaSurface.None is used; if that is empty too, no destination is set here.
                    if ((null == strProductDestinationTag) || (0 >= strProductDestinationTag.Length))
                    {
                        strProductDestinationTag = ProductInfoHelper.Instance.GetProductDestination(strProductTag, MediaSurface.None);
                    }
                    if ((null != strProductDestinationTag) && (0 < strProductDestinationTag.Length))
                    {
                        product.ProductDestinationTag = strProductDestinationTag;
                    }

                    if (strProductTag.Equals("PictureCD"))
                    {
                        // Bug 647. Make sure the batch scanned modifier is sent if a batch scan CD with thumbnails is ordered.
                        if (CDTypeOrdered == DPSCDType.VelnetoCDWithThumbnails)
                            product.Modifiers.AddModifier("InputAttribute-batchScanned");
                    }
                    if (strProductTag.Equals("PictureExchange"))
                    {
                        // Add the Order Number to the export path.
                        string strExportPath = FileFolderDeviceHelper.FileExportPath;
                        // With order number 1002, exported files go to a folder named 1002 under
                        // FileExportPath.
                        strExportPath = System.IO.Path.Combine(strExportPath, m_strOrderNumber);
                        product.SetAttribute("exportdirectory", strExportPath);
                    }

                    // set up the product -- this needs to happen before the white borders are set up because it overrides all modifiers!!!
                    m_products.SetupProduct(product);

                    // If the product uses borders, increase the print height & width to
                    // make a white print border.  The white border will be between 1/8
                    // and 1/4 inch around the photo
                    if (WhiteBordersRequested && m_products.IsProductWhiteBorderable(product.ProductTag))
                    {
                        product.SetAttribute("hasBorder", true);
                    }

                    // A passport product sets the customer's country from the ID photo helper;
                    // several passport products set the same value again.
                    if (m_products.IsPassportProduct(strProductTag))
                    {
                        string strCountry = IDPhotoHelper.Instance.OeCountry;
                        cart.SetCustomerAttribute("country", strCountry);
                    }

                    // Add the product to the cart
                    cart.AddProduct(product);
                }
                // The priority is written to the order row as well as to the cart.
                IRow row = (IRow)boOrder;
                row[orderAttribPriority] = eoPickupOptions.SelectedPriority;

                // Handle changing the att just for emailing receipt
                bool bSendEmailReceiptByArchiveCD = false;
                bool bSendEmailReceiptByPassport = false;
                // The preview attribute is reused to steer the email receipt: an archive-only
                // order sets it false, and an order with a passport product sets it true; the
                // passport check runs second, so it wins. Other orders keep the preview value set
                // above.
                if (((String)State["ThisOrderONLYHasAnArchiveCDInIt"]) == true.ToString())
                {
                    bSendEmailReceiptByArchiveCD = true;
                    bSendEmailReceiptByPassport = false;
                }
                if (m_products.HasProductBeenOrdered(ProductSetupHelper.CAT_Passport))
                {
                    bSendEmailReceiptByArchiveCD = true;
                    bSendEmailReceiptByPassport = true;
                }
                if (bSendEmailReceiptByArchiveCD)
                {
                    cart.SetAttribute(orderAttribPreview, bSendEmailReceiptByPassport);
                    row[orderAttribPreview] = bSendEmailReceiptByPassport;
                }
                // Update persists the priority and any preview override before flow starts the
                // order.
                row.Update();

                m_log.LogInfo("CreateShoppingCart --> " +
                    String.Format("Created cart.\nOrder number: {0}\nOrder ID: {1}",
                    m_strOrderNumber,
                    ((int)boOrder.Id).ToString()));

                // send the order to flow
                //
                // NOTE:  the order number will possibly change here because the lab manager callback
                // generates a new one.  all relevant order attributes will change automatically.
                try
                {
                    // The inner catch turns any exception from starting flow into a false return
                    // with its own log line.
                    if (!StartOrderOnFlow((int)boOrder.Id))
                    {
                        m_log.LogErr("CreateShoppingCart --> " +
                            String.Format("Failed to start order '{0}'.",
                            ((int)boOrder.Id).ToString()));
                        return false;
                    }
                }
                catch
                {
                    m_log.LogErr("CreateShoppingCart --> " +
                        String.Format("Caught an error starting order '{0}'.",
                        ((int)boOrder.Id).ToString()));
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while creating a shopping for the new order, order number {0}. {1}", m_strOrderNumber, ex.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds the Film Drop cart: package, film and order type attributes, customer data with a
        /// derived customer id, products mapped to lab destinations, and processing and double
        /// print charges. The cart is converted to an order synchronously, a Lab Manager order
        /// number is requested when promised time is on, and the order is started on flow. orderId
        /// stays -1 in logs if failure comes before the business object exists.
        /// </summary>
        private bool CreateShoppingCartForFilmDrop()
        {
            int orderId = -1;
            try
            {
                ShoppingCart cart = new ShoppingCart();
                EnterOrderConfigHelper config = new EnterOrderConfigHelper();

                // create an order bo
                object boKey = null;
                // Unlike the regular cart, this factory is created without a database name.
                IBOFactory boFactory = new BOFactory();
                IBusinessObj order = boFactory.CreateBO("Order", out boKey);
                // The key from CreateBO is the order id until ConvertToOrderSynchronously returns
                // the id of the converted order.
                orderId = (int)boKey;

                // Setup the order attributes
                cart.SetAttribute(orderAttribPreview, true);
                cart.SetAttribute(orderAttribOriginator, config.GetOriginatingClientID(EnterOrderConfigHelper.CLIENTID_FILMDROP));

                // The button is read through the property, so for Film Drop it reflects the saved
                // processing package. An empty name counts as Basic; package ids are 3 for
                // PremiumPlusCD, 1 for Premium and 2 for Basic.
                if (null != PicturePackageButton)
                {
                    switch (PicturePackageButton)
                    {
                    case ppBtnPremiumPlus:
                        cart.SetAttribute(orderAttribPackageName, "PremiumPlusCD");
                        cart.SetAttribute(orderAttribPackageID, 3);
                        break;
                    case ppBtnPremium:
                        cart.SetAttribute(orderAttribPackageName, "Premium");
                        cart.SetAttribute(orderAttribPackageID, 1);
                        break;
                    case "":
                    case ppBtnBasic:
                        cart.SetAttribute(orderAttribPackageName, "Basic");
                        cart.SetAttribute(orderAttribPackageID, 2);
                        break;
                    }
                }

                // For 35mm, FilmProcOnly orders use the FilmDrop input source and GAS orders the
                // 35mm one-pass scan source; any other order type sets neither. The roll length
                // sets the image count, with an undefined length counted as 36.
                if (DPSFilmType._35mm == OrderSettingsHelper.GetFilmType(InputSource.FilmDrop))
                {
                    if (OrderType.FilmProcOnly == OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                    {
                        cart.SetAttribute(orderAttribOrderType, OrderType.FilmProcOnly);
                        cart.SetAttribute(orderAttribInputSource, InputSource.FilmDrop);
                        cart.SetAttribute(orderAttribRollType, FilmRollType.PhotoProcessing);
                    }
                    else if (OrderType.GASOrderEntry == OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                    {
                        cart.SetAttribute(orderAttribOrderType, OrderType.GASOrderEntry);
                        cart.SetAttribute(orderAttribInputSource, InputSource.ThirtyFiveMMOnePassScanDropOff);
                        cart.SetAttribute(orderAttribRollType, FilmRollType.PhotoProcessing);
                    }

                    switch (OrderSettingsHelper.Get35mmFilmLength(InputSource.FilmDrop))
                    {
                    case DPS35mmFilmLength.RollOf12:
                        cart.SetAttribute(orderAttribNumberOfImages, 12);
                        break;

                    case DPS35mmFilmLength.RollOf24:
                        cart.SetAttribute(orderAttribNumberOfImages, 24);
                        break;

                    case DPS35mmFilmLength.Undefined:
                    case DPS35mmFilmLength.RollOf36:
                        cart.SetAttribute(orderAttribNumberOfImages, 36);
                        break;
                    }
                }
                else if (DPSFilmType.APS == OrderSettingsHelper.GetFilmType(InputSource.FilmDrop))
                {
                    // APS maps FilmProcOnly to the APS interpret scan source and GAS to the APS
                    // one-pass source; an undefined APS length counts as 40 images.
                    if (OrderType.FilmProcOnly == OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                    {
                        cart.SetAttribute(orderAttribOrderType, OrderType.FilmProcOnly);
                        cart.SetAttribute(orderAttribInputSource, InputSource.APSInterpretScanDropOff);
                        cart.SetAttribute(orderAttribRollType, FilmRollType.PhotoProcessing);
                    }
                    else if (OrderType.GASOrderEntry == OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                    {
                        cart.SetAttribute(orderAttribOrderType, OrderType.GASOrderEntry);
                        cart.SetAttribute(orderAttribInputSource, InputSource.APSOnePassScanDropOff);
                        cart.SetAttribute(orderAttribRollType, FilmRollType.PhotoProcessing);
                    }
                    switch (OrderSettingsHelper.GetAPSFilmLength(InputSource.FilmDrop))
                    {
                    case DPSAPSFilmLength.Classic:
                        cart.SetAttribute(orderAttribNumberOfImages, 15);
                        break;

                    case DPSAPSFilmLength.Advantix:
                        cart.SetAttribute(orderAttribNumberOfImages, 25);
                        break;

                    case DPSAPSFilmLength.Undefined:
                    case DPSAPSFilmLength.Nikon:
                        cart.SetAttribute(orderAttribNumberOfImages, 40);
                        break;
                    }
                }

                // Flags, scan resolution, DICE and KPT are sent only when the order is not going
                // to DLS through lab upload; the flag bits follow the same scheme as the regular
                // cart.
                if (!LabUploadHelper.EnableLabUpload ||
                    !LabUploadHelper.WhichLabEnabled.Equals(FormEnterOrderController.destDLS))
                {
                    int nFlags = 0;
                    if (OrderSettingsHelper.GetFrontPrint(InputSource.FilmDrop))
                    {
                        nFlags += 0x01;
                    }
                    else
                    {
                        nFlags += 0x02;
                    }
                    if (BackPrintSetupHelper.BackPrintEnabled)
                    {
                        nFlags += 0x04;
                    }
                    else
                    {
                        nFlags += 0x08;
                    }
                    cart.SetAttribute(orderAttribFlags, nFlags);
                    cart.SetAttribute(orderAttribScanRes, OrderSettingsHelper.GetScanResolution(InputSource.FilmDrop));
                    cart.SetAttribute(orderAttribDICE, OrderSettingsHelper.GetDigitalICE(InputSource.FilmDrop));
                    cart.SetAttribute(orderAttribKptProcessing, OrderSettingsHelper.GetKPT(InputSource.FilmDrop));
                }

                PickupOptionsHelper eoPickupOptions = new PickupOptionsHelper(InputSource.FilmDrop);
                cart.SetAttribute(orderAttribPriority, eoPickupOptions.SelectedPriority);

                // set all the customer info
                cart.SetCustomerAttribute(custAttribFirstname, m_strFirstname);
                cart.SetCustomerAttribute(custAttribLastname, m_strLastname);
                cart.SetCustomerAttribute(custAttribPhone, m_strPhone1);
                cart.SetCustomerAttribute(custAttribEmail, m_strEmail);

                // We want the benefit of KLASS security, but not all of the grief.  When we submit the order to the
                // Lab Manager, we will overwrite the OrderNumber with what the Lab Manager returns.  The hardware
                // sends us image names like "B000000000.jpg" for Order Number "000000", so we want the Header 
                // SERIALNO to show "CLS000000", not "00000000CLS".  Therefore, we will create a Customer ID
                // based upon their last name and their phone number (so that if they rescan an order, we can detect an order
                // re-submitted within 3 hours with a hit to the database); this will be set in the CustomerID field,
                // which KLASS will show as "00000000CLS" like Ordernumber is usually shown.
                
                // Start by grabbing as much of the Last Name as we can.
                String customerID = "";
                // A last name ABCDEFGHIJ with phone 0123456789 gives ABCDEFGH6789; a last name Ab
                // with phone 123 gives Ab123. A null part is skipped, so the id is empty when both
                // are null.
                if (null != m_strLastname)
                {
                    if (8 > m_strLastname.Length)
                    {
                        customerID = m_strLastname;
                    }
                    else
                    {
                        customerID = m_strLastname.Substring(0, 8);
                    }
                }
                // Then grab as much of the end of the Phone Number as we can to use the last four digits.  Since we just
                // want to be able to compare the CustomerID string with CustomerID strings of orders coming in from other
                // kiosks, we just need a string that ought to be unique enough; we don't need to worry about the area code
                // version of the first three digits.  There still could
                // potentially be a collision or two in a metropolitan area, so we picked a number to help with that.
                if (null != m_strPhone1)
                {
                    if (4 > m_strPhone1.Length)
                    {
                        customerID = customerID + m_strPhone1;
                    }
                    else
                    {
                        customerID = customerID + m_strPhone1.Substring((m_strPhone1.Length - 4));
                    }
                }
                // Since Kiosks don't send in this information, we will just hardcode it.
                cart.SetCustomerAttribute(custAttribCustomerId, customerID);

                // Set the ClaimCheckNumber as an attribute.
                cart.SetAttribute(orderAttribExtOrderNum, m_strExternalOrderNumber);

                // Print products go to 68XXLP by default, or to DLS when lab upload targets DLS.
                String destDLStag = dest68xxLP;
                if (LabUploadHelper.EnableLabUpload &&
                    LabUploadHelper.WhichLabEnabled.Equals(FormEnterOrderController.destDLS))
                {
                    destDLStag = destDLS;
                }

                bool bNeedsDoublePrint = false;
                // set all the product info
                foreach (string productKey in m_products.OrderedProducts)
                {
                    ProductInfo product = null;
                    switch (productKey)
                    {
                    case "4R":
                        product = new ProductInfo("4R");
                        product.NumberOfCopies = m_products.GetProductQuantity("4R");
                        product.ProductDestinationTag = destDLStag;
                        // More than one 4R copy raises the flag that adds the double prints charge
                        // after the loop.
                        if (1 < m_products.GetProductQuantity("4R"))
                        {
                            // We need to request the DoublePrints charge,
                            // so we will set a flag so that the charge can be set up below.
                            bNeedsDoublePrint = true;
                        }
                        break;

                    case "5R":
                        product = new ProductInfo("5R");
                        product.NumberOfCopies = m_products.GetProductQuantity("5R");
                        product.ProductDestinationTag = destDLStag;
                        break;

                    // AutoIPLayout is always sent as one copy whatever its quantity, and it skips
                    // the Film Drop modifiers below.
                    case "AutoIPLayout":
                        product = new ProductInfo("AutoIPLayout");
                        product.NumberOfCopies = 1;

                        // make sure it goes to the 6800LP
                        product.ProductDestinationTag = destDLStag;
                        break;

                    // Every picture CD variant is sent as VelnetoCDWithThumbnails and every
                    // retailer or store CD variant as TargetCD, both to the LocalCD destination,
                    // keeping the quantity of the original key.
                    case "PictureCD":
                    case "PictureCDArchive":
                    case "VelnetoCDWithThumbnails":
                        product = new ProductInfo("VelnetoCDWithThumbnails");
                        product.NumberOfCopies = m_products.GetProductQuantity(productKey);
                        product.ProductDestinationTag = destLocalCD;
                        break;

                    case "StoreBrandCD":
                    case "StoreBrandCDArchive":
                    case "RetailerCD":
                    case "RetailerCDArchive":
                    case "TargetCD":
                        product = new ProductInfo("TargetCD");
                        product.NumberOfCopies = m_products.GetProductQuantity(productKey);
                        product.ProductDestinationTag = destLocalCD;
                        break;

                    // Any other product keeps its key and quantity and gets no destination here.
                    default:
                        product = new ProductInfo(productKey);
                        product.NumberOfCopies = m_products.GetProductQuantity(productKey);
                        break;
                    }

                    product.SetAttribute("creatorid", EnterOrderConfigHelper.DPS_ORDERENTRY);

                    if(!productKey.Equals("AutoIPLayout"))
                    {
                        AddModifiers(product.Modifiers);
                    }

                    // With DLS lab upload the surface depends on the package: Basic with alternate
                    // surface on sends matte 4R, 5R and index prints as LaserPressGlossMatte with
                    // the matte modifier and every product as LaserPressGloss when the finish is
                    // not matte; Basic without it uses None; Premium and PremiumPlus use
                    // LaserPressMatteNoPotting.
                    if (LabUploadHelper.EnableLabUpload &&
                        LabUploadHelper.WhichLabEnabled.Equals(FormEnterOrderController.destDLS))
                    {
                        if ((null != PicturePackageButton) && (PicturePackageButton.Equals(FormEnterOrderController.ppBtnBasic)))
                        {
                            if (LabUploadHelper.IsFilmDropAlternateSurfaceEnabled)
                            {
                                if (MediaSurface.Matte == PrintFinishOrdered)
                                {
                                    if ((productKey.Equals("4R")) || (productKey.Equals("5R"))
                                        || (productKey.Equals("AutoIPLayout")))
                                    {
                                        product.SetAttribute("mediasurface", MediaSurface.LaserPressGlossMatte);
                                        product.Modifiers.AddModifier(modPrintSurfaceMatte);
                                    }
                                }
                                else
                                {
                                    product.SetAttribute("mediasurface", MediaSurface.LaserPressGloss);
                                }
                            }
                            else
                            {
                                product.SetAttribute("mediasurface", MediaSurface.None);
                            }
                        }
                        else // Premium and Premium+
                        {                        
                            product.SetAttribute("mediasurface", MediaSurface.LaserPressMatteNoPotting);
                        }
                    }
                    
                    cart.AddProduct(product);
                }
                // Film processing charges are added unless this is a GAS order.
                if (OrderType.GASOrderEntry != OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                {
                    Charge cFilmProc = new Charge("35mmFilmProcessing");
                    cFilmProc.NumberOfCopies = 1;
                    cFilmProc.ChargeDestinationTag = destDLS;
                    AddModifiers(cFilmProc.Modifiers);
                    cart.Charges.AddCharge(cFilmProc);
                }
                // An APS order that is not GAS therefore carries both the 35mm processing charge
                // added above and the APS processing charge.
                if ((DPSFilmType.APS == OrderSettingsHelper.GetFilmType(InputSource.FilmDrop))
                    && (OrderType.GASOrderEntry != OrderSettingsHelper.GetOrderType(InputSource.FilmDrop)))
                {
                    Charge cFilmProc = new Charge("APSFilmProcessing");
                    cFilmProc.NumberOfCopies = 1;
                    cFilmProc.ChargeDestinationTag = destDLS;
                    AddModifiers(cFilmProc.Modifiers);
                    cart.Charges.AddCharge(cFilmProc);
                }

                // apply DoublePrints charge if more than one 4R print was sent in. 
                if (bNeedsDoublePrint)
                {
                    // Every charge is tagged for DLS and gets the same Film Drop modifiers as the
                    // products.
                    Charge cFourInchDoublePrints4R = new Charge("4x6DoublePrints");
                    cFourInchDoublePrints4R.NumberOfCopies = 1;
                    cFourInchDoublePrints4R.ChargeDestinationTag = destDLS;
                    AddModifiers(cFourInchDoublePrints4R.Modifiers);
                    cart.Charges.AddCharge(cFourInchDoublePrints4R);
                }

                m_log.LogInfo("Created shopping cart for film drop order: {0}", orderId);

                // Convert the shopping cart to an order.
                orderId = cart.ConvertToOrderSynchronously(order);

                m_log.LogInfo("Shopping cart was converted to a BO order for film drop order: {0}", orderId);

                // With promised time on, the Lab Manager is asked for an order number and pickup
                // time for the converted cart; the number it returns is written to the order row
                // and then confirmed. Failures here are logged and do not stop the order being
                // sent to flow.
                if (SetupPCMHelper.EnablePromisedTime)
                {
                    // get pickup time
                    try
                    {
                        LabMgrClient kLabMgr = GetLabManagerClient();

                        // This will request an order number from the Lab Manager as a side-effect.
                        if (null != kLabMgr)
                        {
                            // The order number is cleared before the request, so the row receives
                            // whatever the Lab Manager returns through the ref parameter.
                            m_strOrderNumber = null;
                            int nServiceLevel = eoPickupOptions.SelectedPriority;
                            Velneto.RetailPlatform.LabMgr.PickupTimeData[] ppPickupData = null;
                            LABMANAGERSERVICELib.RpLmResult eResult = kLabMgr.OrderRequestWithCart((long)orderId, cart,
                                ref m_strOrderNumber,
                                ref nServiceLevel, ref ppPickupData);

                            if (eResult != LABMANAGERSERVICELib.RpLmResult.ksSuccess)
                            {
                                m_log.LogErr("Lab Manager failed to calculate a pickup time for order with id = {0}. result = {1}", orderId, eResult.ToString());
                            }
                        }

                        // Update the order.  If the Lab Manager is not running or is unable to calculate the order number,
                        // we use an empty string as the order number.
                        IRow order_row = (IRow)order;
                        order_row[orderAttribOrderNumber] = m_strOrderNumber;
                        order_row.Update();

                        // Confirm the order with the Lab Manager.
                        if (!kLabMgr.ConfirmOrder(m_strOrderNumber, RpLmSegmentation.ksCached))
                        {
                            m_log.LogErr("Call to ConfirmOrder() on the Lab Manager failed for order with id = {0}.", orderId);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_log.LogErr("Exception occurred while getting a pickup time from the Lab Manager for order with ID = {0}. {1}", orderId, ex.ToString());
                    }
                }

                // send the order to flow
                try
                {
                    // Flow is started after the order row holds its number, with the Film Drop
                    // recipe chosen in GetRecipe.
                    if (!StartOrderOnFlow(orderId))
                    {
                        m_log.LogErr("Failed to start order on FlowController, order ID = {0}.", orderId);
                        return false;
                    }
                }
                catch
                {
                    m_log.LogErr("Exception occurred while starting order on FlowController, order id = {0}.", orderId);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while creating a shopping for the new order, order id {0}. {1}", orderId, ex.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Clears the form for the next order: draws a new order number (empty when automatic
        /// numbering is off), resets products and customer fields, returns to the VelnetoCD type,
        /// drops the package, white border and full image choices, and restores the default print
        /// finish for the source. The input source and other order settings are kept.
        /// </summary>
        private void InitNewOrder()
        {
            EnterOrderConfigHelper configHelper = new EnterOrderConfigHelper();

            try
            {
                m_strOrderNumber = GetOrderNumber(configHelper);
                m_products.ResetForNewOrder();
                _autoAddCDIndexPrint = false;
                m_strFirstname = "";
                m_strLastname = "";
                m_strEmail = "";
                m_strPhone1 = "";
                CDTypeOrdered = DPSCDType.VelnetoCD;
                m_strExternalOrderNumber = "";
                m_strPicturePackage = "";
                m_bWhiteBordersRequested = false;
                m_bFullImageRequested = false;
                // DVD archive is turned off through the property, which also clears the cover
                // print and CD index print.
                DVDArchiveOrdered = false;
                OrderSettingsHelper.SetPrintFinish(m_eInputSource, OrderSettingsHelper.GetDefaultPrintFinish(m_eInputSource)); 
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while initializing the form for a new order. {0}", ex.ToString());
            }
        }


        // Adds the service level, source and processing modifiers for a Film Drop order
        private void AddModifiers(IModifierCollection modifiers)
        {
            // Called for each Film Drop product except AutoIPLayout and for each charge. Pickup
            // priority 2 adds the next day service level and 4 the one hour level; any other
            // priority adds none.
            try
            {
                PickupOptionsHelper optionsHelper = new PickupOptionsHelper(InputSource.FilmDrop);
                int nFilmDropPriority = optionsHelper.SelectedPriority;
                switch (nFilmDropPriority)
                {
                    case 2:
                        modifiers.AddModifier(modServiceLevelNextDay);
                        break;

                    case 4:
                        modifiers.AddModifier(modServiceLevelOneHour);
                        break;
                }

                // FilmProcOnly orders are marked as film source and GAS orders as 35mm or APS chop
                // by film type; other order types add no source modifier.
                switch(OrderSettingsHelper.GetOrderType(InputSource.FilmDrop))
                {
                    case OrderType.FilmProcOnly:
                        modifiers.AddModifier(modSourceFilm);
                        break;

                    case OrderType.GASOrderEntry:
                        switch( OrderSettingsHelper.GetFilmType(InputSource.FilmDrop)) 
                        {
                            case DPSFilmType._35mm:
                                modifiers.AddModifier(modSource35mmChop);
                                break;
                            case DPSFilmType.APS:
                                modifiers.AddModifier(modSourceAPSChop);
                                break;
                        }
                        break;
                }

                // The processing modifier follows the package button, read through
                // PicturePackageButton so it reflects the saved Film Drop package; no modifier is
                // added when none matches.
                switch (PicturePackageButton)
                {
                    case FormEnterOrderController.ppBtnPremiumPlus:
                        modifiers.AddModifier(modProcessingPremiumPlus);
                        break;
                    case FormEnterOrderController.ppBtnPremium:
                        modifiers.AddModifier(modProcessingPremium);
                        break;
                    case FormEnterOrderController.ppBtnBasic:
                        modifiers.AddModifier(modProcessingBasic);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("Exception occurred while adding modifiers to a shopping cart order. {0}", ex.ToString());
            }
        }


        // get the current flow object from permanent services
        private bool GetFlowController(out ICalbelorFlowController flow)
        {
            // Looks up the Flow Controller service by name; a null result or any exception gives
            // false with flow null, and COM errors are logged with their error code.
            flow = null;
            bool bRet = true;
            try
            {
                flow = (CyteRa.ICalbelorFlowController)PermanentServices.GetService("Flow Controller");
                if (null == flow)
                    bRet = false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                bRet = false;
                m_log.LogErr("FormDigitalCaptureController . GetFlowController --> " +
                    String.Format("A COM exception occurred while initializing the flow controller component. (hr = {0})  {1}", ex.ErrorCode, ex.ToString()));
            }
            catch (System.Exception ex)
            {
                bRet = false;
                m_log.LogErr("FormDigitalCaptureController . GetFlowController --> " +
                    String.Format("A COM exception occurred while initializing the flow controller component. {0}", ex.ToString()));
            }

            return bRet;
        }


        // Cover the case where the config file says that we should generate order numbers but the
        // user is allowed to override the value manually. Just increment the value by
        // one so the format is preserved.
        private string GetOrderNumber(EnterOrderConfigHelper eoHelper)
        {
            // With automatic numbering on, returns the stored next number and advances it,
            // wrapping to MinOrderNumber past MaxOrderNumber: with Min 1000, Max 1002 and Next
            // 1002 it returns 1002 and sets Next to 1000, and a stored Next of 5000 returns 1000
            // and sets Next to 1001. Off or on error it returns an empty string.
            string strOrder = "";
            try
            {
                if (null == eoHelper)
                {
                    eoHelper = new EnterOrderConfigHelper();
                }
                if (eoHelper.AutoOrderNumber)
                {
                    if ((eoHelper.NextOrderNumber <= eoHelper.MaxOrderNumber)
                        && (eoHelper.NextOrderNumber >= eoHelper.MinOrderNumber))
                    {
                        strOrder = eoHelper.NextOrderNumber.ToString();
                        if (eoHelper.NextOrderNumber + 1 <= eoHelper.MaxOrderNumber)
                        {
                            eoHelper.NextOrderNumber++;
                        }
                        else
                        {
                            eoHelper.NextOrderNumber = eoHelper.MinOrderNumber;
                        }
                    }
                    else
                    {
                        strOrder = eoHelper.MinOrderNumber.ToString();
                        eoHelper.NextOrderNumber = eoHelper.MinOrderNumber + 1;
                    }
                    // The advanced counter is saved at once, so the next call continues from it.
                    eoHelper.SaveAllSettings();
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while getting the next order number. {0}", ex.ToString());
                strOrder = "";
            }
            return strOrder;
        }


        // Cover the case where the config file says that we should generate order numbers but the
        // user is allowed to override the value manually. If the user-entered number increment the
        // value by one, so the format is preserved.
        private void SetNextOrderNumber(string strOrder)
        {
            // Sets the counter one past the order number being started: order 1050 sets Next to
            // 1051, while 1002 with MaxOrderNumber 1002 wraps to MinOrderNumber. A number that is
            // not an integer, or automatic numbering being off, leaves the counter untouched.
            try
            {
                EnterOrderConfigHelper eoHelper = new EnterOrderConfigHelper();
                if (eoHelper.AutoOrderNumber)
                {
                    int ii = 0;
                    try
                    {
                        ii = Convert.ToInt32(strOrder);
                    }
                    catch
                    {
                        return;
                    }

                    // Increment next value
                    ii++;

                    // Make sure it is within the range
                    if ((ii > eoHelper.MaxOrderNumber)
                        || (ii < eoHelper.MinOrderNumber))
                    {
                        ii = eoHelper.MinOrderNumber;
                    }

                    // Save the config file
                    eoHelper.NextOrderNumber = ii;
                    eoHelper.SaveAllSettings();
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("An error occurred while setting the next order number. {0}", ex.ToString());
            }
        }


        // value for input list pkgKey in the indexed package
        private String GetPicturePackageValue(int pkgIndex, String pkgKey)
        {
            // Searches the package's entries for an exact key match and returns its value; a null
            // or empty key, a missing entry or any error gives an empty string.
            String pkgValue = "";

            try
            {
                if ((null != pkgKey) && (pkgKey.Length > 0))
                {
                    Hashtable pkgVals = m_packageCfg.GetPicturePackageValues(pkgIndex);

                    foreach (DictionaryEntry kvp in pkgVals)
                    {
                        if ((String)kvp.Key == pkgKey)
                        {
                            pkgValue = (String)kvp.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return pkgValue;
        }
        
        
        // set pkgKey attribute to the value of pkgValue given by the indexed package
        private bool SetPicturePackageValue(String pkgKey, String pkgValue)
        {
            // Applies one package entry to the form and returns false when the key or value is
            // null or empty, the key is unknown or the value cannot be parsed; such failures are
            // logged as warnings. Enum values are matched case-insensitively.
            bool bSuccess = true;
            String defaultExceptionNameArg = null;
            String defaultExceptionValueArg = null;
            if (null == pkgKey)
            {
                return false;
            }
            if (null == pkgValue)
            {
                return false;
            }
            if (pkgKey.Length <= 0 || pkgValue.Length <= 0)
            {
                return false;
            }

            // A key like Quantity:5x7 is handled by the ProductQuantity case, with 5x7 kept as the
            // product id and the original key kept for the log; a key that is only Quantity: is
            // left alone and ends in the default case.
            if (pkgKey.StartsWith("Quantity:") && pkgKey.Length > "Quantity:".Length)
            {
                defaultExceptionValueArg = pkgKey;
                defaultExceptionNameArg = pkgKey.Substring("Quantity:".Length);
                pkgKey = "ProductQuantity";
            }

            int nQuantity = -1;
            switch (pkgKey)
            {
            case "ServiceLevel":
                try
                {
                    PickupOptionsHelper eoSetting = new PickupOptionsHelper(m_eInputSource);
                    eoSetting.SelectedPriorityName = pkgValue;
                    eoSetting.SaveAllSettings();
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception setting service level {0}. Please change the package config file to use a valid setting.\nMessage: {1}", pkgValue, ex.Message));
                }
                break;
                
            // If the value is not a valid boolean, preview is still written, as false.
            case "Preview":
                Boolean bPreview = false;
                try
                {
                    bPreview = Convert.ToBoolean(pkgValue);
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception using {0}'s string value {1}. Please change the package config file to use a valid boolean (like \"True\" or \"False\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }
                OrderSettingsHelper.SetPreview(m_eInputSource, bPreview);
                break;
                
            case "PrintFinish":
                try
                {
                    OrderSettingsHelper.SetPrintFinish(m_eInputSource, (MediaSurface)Enum.Parse(typeof(MediaSurface), pkgValue, true));
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception using {0}'s string value {1}. Please change the package config file to use a valid boolean (like \"True\" or \"False\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }
                break;
                
            case orderAttribInputSource:
                try
                {
                    // The source is set through the property, so it can reset all products for
                    // Film Drop or project capture; because m_bSetByPackage is raised, it does not
                    // clear the package.
                    InputSource = (InputSource)Enum.Parse(typeof(InputSource), pkgValue, true);
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(InputSource));
                    String pkginputSourcesErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(InputSource).ToString(), pkgValue, pkginputSourcesErrorText, ex.Message));
                }
                break;
                
            case "ScanResolution":
                try
                {
                    OrderSettingsHelper.SetScanResolution(m_eInputSource, (FilmScanResolution)Enum.Parse(typeof(FilmScanResolution), pkgValue, true));
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(FilmScanResolution));
                    String pkgscanResolutionErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(FilmScanResolution).ToString(), pkgValue, pkgscanResolutionErrorText, ex.Message));
                }
                break;
                
            // FilmKPT and RollType always write the Film settings, whatever the current source,
            // while OrderType is stored for the current source.
            case "FilmKPT":
                try
                {
                    OrderSettingsHelper.SetKPT(InputSource.Film, (ImageProcessing)Enum.Parse(typeof(ImageProcessing), pkgValue, true));
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(ImageProcessing));
                    String pkgImageProcErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(ImageProcessing).ToString(), pkgValue, pkgImageProcErrorText, ex.Message));
                }
                break;
                
            case "DigitalICE":
                try
                {
                    OrderSettingsHelper.SetDigitalICE(m_eInputSource, Convert.ToBoolean(pkgValue));
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception using {0}'s string value {1}. Please change the package config file to use a valid boolean (like \"True\" or \"False\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }
                break;

            case "BWFilm":
                try
                {
                    OrderSettingsHelper.SetBWFilm(m_eInputSource, Convert.ToBoolean(pkgValue));
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception using {0}'s string value {1}. Please change the package config file to use a valid boolean (like \"True\" or \"False\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }
                break;
                
            case "RedEye":
                try
                {
                    OrderSettingsHelper.SetRedEye(m_eInputSource, Convert.ToBoolean(pkgValue));
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception using {0}'s string value {1}. Please change the package config file to use a valid boolean (like \"True\" or \"False\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }
                break;
                
            case orderAttribOrderType:
                try
                {
                    OrderSettingsHelper.SetOrderType(m_eInputSource, (OrderType)Enum.Parse(typeof(OrderType), pkgValue, true));
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(OrderType));
                    String pkgOrderTypeErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(OrderType).ToString(), pkgValue, pkgOrderTypeErrorText, ex.Message));
                }
                break;
                
            case "RollType":
                try
                {
                    OrderSettingsHelper.SetRollType(InputSource.Film, (FilmRollType)Enum.Parse(typeof(FilmRollType), pkgValue, true));
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(FilmRollType));
                    String pkgFilmRollTypeErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(FilmRollType).ToString(), pkgValue, pkgFilmRollTypeErrorText, ex.Message));
                }
                break;
                
            // Fixed size quantity keys map to product ids by dropping the Quantity suffix, so
            // 5x7Quantity sets product 5x7.
            case "4x6Quantity":
                bSuccess = SetPicturePackageProductQuantity(pkgKey, pkgValue, "4x6");
                break;
                
            case "5x7Quantity":
                bSuccess = SetPicturePackageProductQuantity(pkgKey, pkgValue, "5x7");
                break;
                
            case "6x8Quantity":
                bSuccess = SetPicturePackageProductQuantity(pkgKey, pkgValue, "6x8");
                break;
                
            case "8x10Quantity":
                bSuccess = SetPicturePackageProductQuantity(pkgKey, pkgValue, "8x10");
                break;
                
            case "8x12Quantity":
                bSuccess = SetPicturePackageProductQuantity(pkgKey, pkgValue, "8x12");
                break;
                
            // This covers both cases where pkgKey is "ProductQuantity" or it is "Quantity:somethingOtherThanIndexPrintOrCDOrCDIndexPrint".
            // The latter case has been preprocessed to use "ProductQuantity" and keep track of the actual quantity string in defaultExceptionValueArg.
            case "ProductQuantity":
                // A literal ProductQuantity key arrives with no saved original key and is rejected
                // as unknown.
                if (null != defaultExceptionValueArg)
                {
                    bSuccess = SetPicturePackageProductQuantity(defaultExceptionValueArg, pkgValue, defaultExceptionNameArg);
                }
                else
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("The package config value name {0} with a value of {1} is unknown and will be ignored.", defaultExceptionValueArg, pkgValue));
                }
                break;
                
            // An unparseable index print quantity counts as 0 and turns the index print off; any
            // positive value orders one copy, as the property only orders one.
            case "IndexPrintQuantity":
                nQuantity = 0;
                try
                {
                    nQuantity = Convert.ToInt32(pkgValue);
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating product quantity for {0} from string {1}. Please change the package config file to use a valid number quantity (like \"1\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }

                if (0 >= nQuantity)
                {
                    IndexPrintOrdered = false;
                }
                else
                {
                    IndexPrintOrdered = true;
                }
                break;
                
            // CDQuantity only switches the picture CD on or off, with the type PictureCDOrdered
            // chooses for the source; a CDType entry changes CDTypeOrdered without adding or
            // removing a CD.
            case "CDQuantity":
                nQuantity = 0;
                try
                {
                    nQuantity = Convert.ToInt32(pkgValue);
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating product quantity for {0} from string {1}. Please change the package config file to use a valid number quantity (like \"1\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }

                if (0 >= nQuantity)
                {
                    PictureCDOrdered = false;
                }
                else
                {
                    PictureCDOrdered = true;
                }
                break;
                
            case "CDType":
                try
                {
                    CDTypeOrdered = (DPSCDType)Enum.Parse(typeof(DPSCDType), pkgValue, true);
                }
                catch (Exception ex)
                {
                    String[] enumNames = Enum.GetNames(typeof(DPSCDType));
                    String pkgCDTypeErrorText = EnumParseErrorHelpString(enumNames);
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating {0} name from string '{1}'. Please change the package config file to use a valid name.{2}\nMessage: {3}", typeof(DPSCDType).ToString(), pkgValue, pkgCDTypeErrorText, ex.Message));
                }
                break;
                
            // Same rule as the index print: 0 or less removes the CD index print, any positive
            // value adds one matching CDTypeOrdered.
            case "CDIndexPrintQuantity":
                nQuantity = 0;
                try
                {
                    nQuantity = Convert.ToInt32(pkgValue);
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    m_log.LogWarn(String.Format("Exception creating product quantity for {0} from string {1}. Please change the package config file to use a valid number quantity (like \"1\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
                }

                if (0 >= nQuantity)
                {
                    CDIndexPrintOrdered = false;
                }
                else
                {
                    CDIndexPrintOrdered = true;
                }
                break;
                
            default:
                bSuccess = false;
                m_log.LogWarn(String.Format("The package config value name {0} with a value of {1} is unknown and will be ignored.", pkgKey, pkgValue));
                break;
            }
            return bSuccess;
        }


        // the pkgValue for the productID has to do with setting a quantity
        private bool SetPicturePackageProductQuantity(String pkgKey, String pkgValue, String productID)
        {
            // Parses the quantity and sets it through SetProductQuantity, so the copy limit and
            // Film Drop rules apply; an unparseable value logs a warning and still sets the
            // product to 0.
            bool bSuccess = true;
            int nQuantity = 0;
            try
            {
                nQuantity = Convert.ToInt32(pkgValue);
            }
            catch (Exception ex)
            {
                bSuccess = false;
                m_log.LogWarn(String.Format("Exception creating product quantity for {0} from string {1}. Please change the package config file to use a valid number quantity (like \"1\").\nMessage: {2}", pkgKey, pkgValue, ex.Message));
            }
            SetProductQuantity(productID, nQuantity);
            return bSuccess;
        }


        // get recipe file and send it to flow
        private bool StartOrderOnFlow(int orderId)
        {
            // get either preview or non-preview recipe
            string recipePath = GetRecipe();
            // Without a recipe the order is not started; GetRecipe has already logged why.
            if (recipePath == null)
            {
                return false;
            }

            // get the flow object
            ICalbelorFlowController flow;
            if (GetFlowController(out flow))
            {
                // startorder
                try
                {
                    // The order id, false and the qualified recipe path are passed to
                    // StartOrderWithRecipe; an exception gives a false return with its message
                    // logged.
                    flow.StartOrderWithRecipe(orderId, false, recipePath);
                }
                catch (Exception ex)
                {
                    m_log.LogErr("StartOrderOnFlow --> " +
                        String.Format("There was an exception when calling StartOrderWithRecipe on flow.\nOrder ID: {0}\nMessage: {1}",
                        orderId,
                        ex.Message));
                    return false;
                }
                m_log.LogDebug("StartOrderOnFlow --> Called StartOrderOnFlow on flow!" +
                    String.Format("\norderId: {0}", orderId));
                return true;
            }

            m_log.LogErr("StartOrderOnFlow --> Unable to get flow to start the order." +
                String.Format("\norderId: {0}", orderId));
            return false;
        }


        /// <summary>
        /// Film Drop always uses the Film Drop recipe; other sources use the preview recipe when
        /// preview is on for the current source and the non-preview recipe otherwise. The path is
        /// passed through PathAccessor.Qualify, and a missing recipe or an exception gives null.
        /// </summary>
        private string GetRecipe()
        {
            string strRecipe = null;
            try
            {
                if (InputSource.FilmDrop == m_eInputSource)
                {
                    // Always use the film drop recipe for Film Drop orders.
                    if (null != m_filmDropRecipe)
                    {
                        strRecipe = PathAccessor.Qualify(m_filmDropRecipe);
                        return (strRecipe);
                    }
                    else
                    {
                        m_log.LogErr("The film drop recipe is null.");
                        return null;
                    }
                }

                // Give access to the preview recipe if available.
                if (OrderSettingsHelper.GetPreview(m_eInputSource))
                {
                    if (null != m_previewRecipe)
                    {
                        strRecipe = PathAccessor.Qualify(m_previewRecipe);
                    }
                    else
                    {
                        m_log.LogErr("The preview recipe is null.");
                    }
                }
                else
                {
                    if (null != m_recipe)
                    {
                        strRecipe = PathAccessor.Qualify(m_recipe);
                    }
                    else
                    {
                        m_log.LogErr("The non-preview recipe is null.");
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("Exception occurred while determining the path to the recipe. {0}", ex.ToString());
                strRecipe = null;
            }
            return strRecipe;
        }


        // clear the selected picture package when a value is changed externally
        private void UnsetPicturePackage()
        {
            // Film Drop's button is derived from the saved processing package, so it is left
            // alone. Elsewhere the package is cleared through the property, which stores null and
            // returns, unless a package is being applied.
            if (InputSource.FilmDrop == m_eInputSource)
            {
                return;
            }

            if (false == m_bSetByPackage)
            {
                PicturePackageButton = null;
            }
        }
        #endregion

        #region Utility
        // Build a string containing the values of an enum for error logging.
        private String EnumParseErrorHelpString(String[] enumNames)
        {
            // Joins the names after a newline and label: names A, B and C give "\nValid names: A,
            // B, C", and an empty array gives only the label.
            StringBuilder errString = new StringBuilder("\nValid names: ");
            for (int n = 0; n < enumNames.Length; n++)
            {
                if (0 < n)
                {
                    errString.Append(", ");
                }
                errString.Append(enumNames[n]);
            }
            return errString.ToString();
        }


        /// <summary>
        /// Returns the cached client or creates one, initializes it and pings the service; when
        /// either step fails or throws, the field is reset to null and null is returned, so the
        /// next call builds a new client.
        /// </summary>
        private LabMgrClient GetLabManagerClient()
        {
            try
            {
                if (null != m_LabManager)
                {
                    return m_LabManager;
                }
                    
                m_LabManager = new LabMgrClient();

                if (!m_LabManager.Init())
                {
                    m_log.LogErr("Couldn't initialize the Lab Manager Client.");
                    m_LabManager = null;
                }

                else if (!m_LabManager.Ping())
                {
                    m_log.LogErr("The Lab Manager service is not running.");
                    m_LabManager = null;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", ex.ToString());
                m_LabManager = null;
            }
            return m_LabManager;
        }
        #endregion
    }
}
