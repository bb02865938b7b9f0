/*
 * Adds order summary prints, per-destination summary prints and thermal receipt pages to an order
 * as system-generated products, or deletes local summary prints, depending on the task name passed
 * to DoTask. Each handler loads the order into member fields that the helpers share for that call
 * only, and DoTask clears them afterwards. ProcessDestination turns sorted product records into
 * line items, reads the summary product's text holes, computes the page count and adds one
 * filled-in summary product per page. With QR printing on, pricing line items become a barcode
 * string rendered to a bitmap that a copied CTS spec file points to, and product thumbnails are
 * rendered and attached to the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;

using RpWorkerWrapper;
using EPXCONFIGLib;

using Velneto.RetailPlatform.ReceiptPrintExporterDevice;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.RetailPlatform.Pricing;

using IMXRESSELECTOPERATIONCTRLLib;
using IMXCONSTANTSOURCECTRLLib;
using IMXCOMPOSITEOPERATIONCTRLLib;
using IMXPNGIMAGESINKCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using Velneto.RetailPlatform.Media;
using ThoughtWorks.QRCode.Codec;
using System.Linq;

using Velneto.RetailPlatform.Imaging.Common;
using CTS = Velneto.RetailPlatform.Imaging.Common.CTS;

namespace RpSummaryPrintWorker
{
    #region Component Implementation
    /// <summary>
    /// COM-visible worker with no generated class interface, so hosts reach it through
    /// IWorkerComponent only; it also derives from ReceiptBlockBuilderBase, whose two abstract
    /// members are implemented as empty stubs near the end of the class.
    /// </summary>
    [ComVisible(true), Guid("0A66EAE7-BEFC-4eea-96E7-A62940FD2EC8"), ClassInterface(ClassInterfaceType.None)]
    public class SummaryPrintWorker : ReceiptBlockBuilderBase, IWorkerComponent
    {
        /// <summary>
        /// Order being processed; it is -1 outside a task, set by each Do* handler and reset by
        /// DoTask when the task ends.
        /// </summary>
        private int mOrderID = -1;
        /// <summary>
        /// Name of the print fulfiller worker whose fulfilment collection is queried for local
        /// prints; InitComponent replaces this default when the configuration store has a value.
        /// </summary>
        private string mPrintFulfillerWorkerName = "PFW";
        /// <summary>
        /// Signalled by the receipt progress handler so DoThermalReceipt can block until rendering
        /// ends; it starts unsignalled and is reset before each print.
        /// </summary>
        private AutoResetEvent mReceiptDoneEvent = new AutoResetEvent(false);
        /// <summary>
        /// When mOverridePricingEnabled is true, GetLineItems uses mPricingEnabledOverrideValue in
        /// place of the configured PricingEnabled flag.
        /// </summary>
        private bool mOverridePricingEnabled = false;
        private bool mPricingEnabledOverrideValue = false;
        /// <summary>
        /// Map from product identifier to its modifier settings (ModifierItemName and
        /// NewProductName), filled by InitComponent and read by GetProductIdentifier; it is created
        /// on first access so callers never see null.
        /// </summary>
        public SortedDictionary<string, SortedDictionary<string, string >> ProductNameModifiers
        {
            get
            {
                if (mProductNameModifiers == null)
                {
                    mProductNameModifiers = new SortedDictionary<string, SortedDictionary<string, string> >();
                }
                return mProductNameModifiers;
            }
        }

        /// <summary>
        /// Reads and writes the PricingEnabled flag in the PricingSettingsValues section,
        /// defaulting to true; being static, a set affects every instance that reads the same
        /// configuration.
        /// </summary>
        public static bool PricingEnabled
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool("PricingSettingsValues", "PricingEnabled", true);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetBool("PricingSettingsValues", "PricingEnabled", value);
            }
        }

        /// <summary>
        /// Line item names are passed through MediaSupport localization unless the order is priced
        /// with individual lists; GetLineItems asks this for each product line before choosing the
        /// printed name.
        /// </summary>
        public bool LineItemsNeedTranslation(ShoppingCartOrderAccessor _OrderAccessor)
        {
            if (((IOrderPricingMechanism)_OrderAccessor).OrderPricingMechanism == tagOrderPricingMechanism.IndividualLists)
            {
                return false;
            }
            return true;
        }
        
        #region Member Variables
        /// <summary>
        /// Modify a product name based on a modifier ID
        /// the key is the product ID to modify, the value is a Dictionary of the additional info
        /// </summary>
        private SortedDictionary<string, SortedDictionary<string, string> > mProductNameModifiers;
        /// <summary>
        /// Config flag PrintMixedOrderOSPs: when set, both the cart and the product collection are
        /// narrowed to the service levels this system fulfils, DPS keeping levels above 1 and other
        /// systems keeping level 1.
        /// </summary>
        private bool mPrintMixedOrderOSPs;
        #endregion

        #region Constants
        private const string mComponentName = "SummaryPrintWorker";
        /// <summary>
        /// Digit alphabet for base 62: index 0 to 61 maps to '0'..'9', 'A'..'Z', 'a'..'z'; ToBase62
        /// and the sat62 barcode token index into it.
        /// </summary>
        private const string lexicon = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// Column names used to build row filters and sort keys against the order's product
        /// collection.
        /// </summary>
        private const string mDestinationField = "fulfilleddestination";
        private const string mProductIDField = "fulfilledproductidentifier";
        private const string mProductNameField = "name";

        /// <summary>
        /// Product identifier plus config path and value names used when a promotional print line
        /// is counted into the QR barcode data; the promo settings live under another worker's task
        /// section.
        /// </summary>
        private const string mPromotionalPrintIdentifier = "4x6_PromotionalPrint";
        private const string mOrderMassagerWorkerPromoPrintPath = @"RpOrderMassagerWorker\Tasks\ProcessPromotionalPrint";
        private const string mPromoPrintEnabledValueName = "Enabled";
        private const string mPromoPrintOnTopValueName = "PromotionalPrintOnTop";
        private const string mPromoPrintOnBottomValueName = "PromotionalPrintOnBottom";
        private const string mPromoPrintForN2ROrdersValueName = "AddToN2ROrders";

        /// <summary>
        /// Identifier and enable flag for the finishing-instruction line that createBarcodeData can
        /// add to the barcode data.
        /// </summary>
        private const string mFinishingPrintIdentifier = "4x6_PrintFinishingInstruction";
        private const string mFinishingPrintEnabledValueName = "FeatureEnabled";

        #endregion Constants

        #region SummaryPrintWorker variables

        private LoggingHelper mLog = null;
        private IWorkerCB3 _callbackPtr = null;
        private IBOFactory mBOFactory = null;
        private DatabaseOrderAccessor _DatabaseOrdAcc = new DatabaseOrderAccessor();
        private IRow mOrder = null;
        private IRowCollection mProducts = null;
        private IRowCollectionBase mProductDestinationProps = null;
        private IProductCollection mLocalPrintsCollection = null;
        private string mDestination = null;         // current destination (null if this is the order summary print)
        private string mPrintDestination = null;    // current destination where the order summary print will be added to the order
        /// <summary>
        /// Summary product identifier chosen for the current destination; null means the lookup
        /// failed, empty means the print is skipped.
        /// </summary>
        private string mSummaryPrintIdentifier = null;
        /// <summary>
        /// Identifier of the extra QR sheet product, set by AddSummaryPrint only when the last page
        /// of a two-sheet layout is added.
        /// </summary>
        private string mSummaryQRPrintIdentifier = null;
        /// <summary>
        /// Consulted by GetOutputPath: with secure file transfer on, thumbnails go to the local
        /// customer-assets folder rather than a workstation share.
        /// </summary>
        private SecureTransferHelper _secTransHelper = new SecureTransferHelper();
        /// <summary>
        /// True when the QR code needs its own extra sheet, i.e. QR printing is on and there are
        /// more than four line items; ProcessDestination sets it for each destination.
        /// </summary>
        private bool _secondSheet = false;
        /// <summary>
        /// Total summary pages for the current destination, including the extra QR sheet when there
        /// is one.
        /// </summary>
        private int _numPagesNeeded = 0;
        /// <summary>
        /// When set, GetQuantity reports copies minus already fulfilled copies instead of the total
        /// copies ordered.
        /// </summary>
        private bool mReportOnlyUnfulfilledQuantities = false;
        /// <summary>
        /// Folder holding the CTS templates, retailer images and the per-order QR bitmaps and spec
        /// files; paths are built against it both with Path.Combine and with plain string
        /// concatenation.
        /// </summary>
        private string _contentPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(@"{system-base}\Content\CTS\OrderSummary\");

        private ReceiptPrintExporterDevice mReceiptPrinterDevice = null;
        private IReceiptPrinter mReceiptPrinter = null;

        /// <summary>
        /// Config PrintOSPQRCode: turns on the QR barcode, the portrait summary products and the
        /// product thumbnails.
        /// </summary>
        private bool _makeQRCode = false;

        /// <summary>
        /// Set by GetLineItems when an N2R order was paid online; DoTask clears it before each task
        /// and orderType reads it.
        /// </summary>
        private bool orderPrePaid = false;
        /// <summary>
        /// Suffix added to portrait spec file names so each sheet of the same order gets its own
        /// file; it is only ever incremented in this class.
        /// </summary>
        private int summaryPrintIndex = 0;

        /// <summary>
        /// Category and product-code lists from InitComponent that choose thumbnail behaviour and
        /// quantity resets; each is a plain comma split of a config string, so an empty setting
        /// yields one empty entry.
        /// </summary>
        private List<string> _firstToLastCatIDs;
        private List<string> _separateCatIDs;
        private List<string> _separatePCodeIDs;
        private List<string> _resetQtyCatIDs;
        /// <summary>
        /// Summary print rows added for the current destination; their count is encoded in the QR
        /// barcode when IncludeOrderSummaryPrintInQRCode is on.
        /// </summary>
        private List<IRow> _summaryPrints = null;

        /// <summary>
        /// Pricing calculator and cart-based accessor for the current order, both set by
        /// GetPricingCalculatorFromCart and passed down to the barcode and price helpers.
        /// </summary>
        private PricingCalculator _pricingCalc = null;
		private ShoppingCartOrderAccessor _OrderAccessor = null;

        /// <summary>
        /// Subtotal and total read from the pricing calculator by GetLineItems.
        /// </summary>
        private decimal mSubtotal = 0;
        private decimal mTotal = 0;

        /// <summary>
        /// Product ID prefixes that mark a product as a creative; loaded only when
        /// UseAlternateOSPForCreatives is on.
        /// </summary>
        private List<String> _printFinishingProductIdList = null;

        #region processing flags
        /// <summary>
        /// Set when any summarized product has a service level above 1; passed to TextHole, where
        /// it selects the service-level-hours order type text on DPS.
        /// </summary>
        private bool mOrderHasNonLocalProducts = false;
        /// <summary>
        /// Set by BuildLineItemList when a product matches a creative prefix; it selects the -Alt
        /// templates, the yellow backgrounds and the Alt retailer image.
        /// </summary>
        private bool mOrderContainsCreatives = false;
        #endregion

        #endregion SummaryPrintWorker variables

        #region constructor
        /// <summary>
        /// Process-wide flag so only the first instance starts the background pricing data refresh.
        /// </summary>
        static bool _initPricingStarted = false;

        /// <summary>
        /// Starts PricingData.RefreshSmartly on a thread-pool task once per process and returns
        /// without waiting; failures are only logged, so later pricing calls use whatever state
        /// PricingData has reached.
        /// </summary>
        public SummaryPrintWorker()
        {
            if (!_initPricingStarted) 
			{
                Velneto.RetailPlatform.Logging.LoggingHelper cLog = new Velneto.RetailPlatform.Logging.LoggingHelper(
                    "SummaryPrintWorkerCtr");
                _initPricingStarted = true;
                Task t = Task.Factory.StartNew(
                    () => 
					{
						try
						{
							cLog.LogInfo("In SummaryPrintWorker Constructor : Starting PricingData initialization.");
							Velneto.RetailPlatform.Pricing.PricingData.GetSingleton().RefreshSmartly();
							cLog.LogInfo("In SummaryPrintWorker Constructor: PricingData initialization completed.");
						}
						catch (Exception ex)
						{
							cLog.LogErr("In SummaryPrintWorker Constructor: Could not initialize PricingData! :( Exception: " + ex.ToString());
						}
					}
					);             
            }
        }
        #endregion SummaryPrintWorker Constructors

        #region IWorkerComponent Members
        /// <summary>
        /// Reads one-time settings: the fulfiller worker name from the COM configuration store,
        /// product name modifiers, thumbnail and quantity-reset category lists, and the
        /// mixed-order, QR and unfulfilled-quantity flags. The category lists are created here and
        /// used by later tasks, so this runs before DoTask.
        /// </summary>
        public void InitComponent(string bstrInitString)
        {
            // get EN#
            IEpxConfig cfg = null;
            try
            {
                // The fulfiller name is read only if the data item exists, so the default name
                // stays otherwise.
                string ENNameValuePath = @"COMPONENTS\FULFILLMENT_WORKERS\EpxPrintFulfillerWorker\WorkerName";
                cfg = new EpxConfigClass();
                if (((IEpxConfigMaintenance)cfg).DataItemExists(ENNameValuePath))
                {
                    Log.LogDebug("Reading config value: \"{0}\"", ENNameValuePath);
                    mPrintFulfillerWorkerName = (string)cfg.GetValue(ENNameValuePath);
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception in InitComponent when trying to get configured name for PrintFulfillerWorker: {0}", ex.ToString());
            }
            finally
            {
                // Loops ReleaseComObject until the count reaches zero, dropping all wrapper
                // references to the configuration object at once.
                if (cfg != null && Marshal.IsComObject(cfg))   // a configuration stand-in is no COM object
                {
                    while (Marshal.ReleaseComObject(cfg) > 0) ;
                }
            }

            // Reads the Product Modifiers, new product name, and keys to match them up
            string[] name = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames("SummaryPrintWorker\\ProductNameModifiers");
            // Each enabled subkey with both names set becomes an entry keyed by the subkey name; a
            // subkey missing either name is skipped without a log.
            foreach (string s in name)
            {
                bool tagEnabled = Velneto.RetailPlatform.Config.Cfg.GetBool("SummaryPrintWorker\\ProductNameModifiers\\" + s, mPromoPrintEnabledValueName, false);
                if (tagEnabled)
                {
                    string modName = Velneto.RetailPlatform.Config.Cfg.GetString("SummaryPrintWorker\\ProductNameModifiers\\" + s, "ModifierItemName", "");
                    string newPName = Velneto.RetailPlatform.Config.Cfg.GetString("SummaryPrintWorker\\ProductNameModifiers\\" + s, "NewProductName", "");

                    if (modName != "" && newPName != "")
                    {
                        SortedDictionary<string, string> tagInfo = new SortedDictionary<string, string>();
                        tagInfo.Add("ModifierItemName", modName);
                        tagInfo.Add("NewProductName", newPName);
                        ProductNameModifiers.Add(s, tagInfo);
                    }
                }
            }

            // Each list below is a raw comma split with no trimming, so entries must match
            // category or product names exactly, spaces included.
            string strCategories = Velneto.RetailPlatform.Config.Cfg.GetString(mComponentName, "FirstToLastThumbCategories");
            Log.LogInfo("InitComponenet: first to last thumbnail categories = {0}", strCategories);
            string[] idStrings = strCategories.Split(new Char[] { ',' });
            // add the categories to the appropriate arraylist.
            _firstToLastCatIDs = new List<string>(idStrings);

            strCategories = Velneto.RetailPlatform.Config.Cfg.GetString(mComponentName, "SeparateThumbCategories");
            Log.LogInfo("InitComponenet: separate thumbnail categories = {0}", strCategories);
            idStrings = strCategories.Split(new Char[] { ',' });
            // add the categories to the appropriate arraylist.
            _separateCatIDs = new List<string>(idStrings);

            strCategories = Velneto.RetailPlatform.Config.Cfg.GetString(mComponentName, "QRCodeN2RSeparateThumbCodes");
            Log.LogInfo("InitComponenet: separate thumbnail P-Codes (N2R) = {0}", strCategories);
            idStrings = strCategories.Split(new Char[] { ',' });
            // add the Product Codess to the appropriate list, from N2R only
            _separatePCodeIDs = new List<string>(idStrings);

            strCategories = Velneto.RetailPlatform.Config.Cfg.GetString(mComponentName, "QRCodeResetQtyCategories");
            Log.LogInfo("InitComponenet: reset quantity categories = {0}", strCategories);
            idStrings = strCategories.Split(new Char[] { ',' });
            // add the categories to the appropriate arraylist
            _resetQtyCatIDs = new List<string>(idStrings);

            Log.LogInfo("PrintFulfillerWorker name = \"{0}\"", mPrintFulfillerWorkerName);

            mPrintMixedOrderOSPs = Velneto.RetailPlatform.Config.Cfg.GetBool(mComponentName, "PrintMixedOrderOSPs", false);
			
			// The QR flag is read from ThermalSettingsValues rather than this component's own
			// section.
			_makeQRCode = Velneto.RetailPlatform.Config.Cfg.GetBool("ThermalSettingsValues\\", "PrintOSPQRCode", false);
            mReportOnlyUnfulfilledQuantities = Velneto.RetailPlatform.Config.Cfg.GetBool(mComponentName, "ReportOnlyUnfulfilledQuantities", false);
        }

        /// <summary>
        /// The setter accepts only IWorkerCB3 and ignores any other object, leaving the previous
        /// callback in place.
        /// </summary>
        public object WorkerWrapperCallback
        {
            get { return _callbackPtr; }
            set { if (value is IWorkerCB3) _callbackPtr = (IWorkerCB3)value; }
        }

        /// <summary>
        /// The three notifications below have no work in this synchronous worker; each only logs an
        /// error.
        /// </summary>
        public void NotifyTaskInfo(int nOrderID, string bstrTaskName, string bstrTaskInfo)
        {
            Log.LogErr("SummaryPrintWorker.NotifyTaskInfo({0},\"{1}\",\"{2}\") called, but this class does not expect task information messages",
                       nOrderID, bstrTaskName, bstrTaskInfo);
        }
        public void QuitTask(int nOrderID, string bstrTaskName, bool bStopImmediately)
        {
            Log.LogErr("SummaryPrintWorker.QuitTask({0},\"{1}\",{2}) called, but this class does not implement asynchronous tasks",
                       nOrderID, bstrTaskName, bStopImmediately);
        }
        public void ChangeOrderPriority(int nOrderID, int nNewPriority)
        {
            Log.LogErr("SummaryPrintWorker.ChangeOrderPriority({0},{1}) called, but this class does not implement asynchronous tasks",
                       nOrderID, nNewPriority);
        }

        /// <summary>
        /// Host entry point: resets per-task state, dispatches on the task name, then disposes the
        /// order objects, clears the member fields, applies the NeverFail override and asks the
        /// host to refresh its recipe. A null or unknown name leaves bSuccess false.
        /// </summary>
        public void DoTask(int nOrderID, string bstrTaskName, out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            // SummaryPrintWorker does the processing synchronously and never returns asynchronously,
            // so bWorkingAsync will always be false
            bWorkingAsync = false;

            bSuccess = false;
            reason = 0;    //ignored by host

            Log.LogDebug("SummaryPrintWorker.DoTask({0},\"{1}\") called",
                nOrderID,
                bstrTaskName != null ? bstrTaskName : "[null reference]");

            try
            {
                // orderPrePaid is set by GetLineItems and must not carry over from an earlier
                // order.
                orderPrePaid = false;
                SetCurrentLanguage();         

                // Static on LineItem, so this applies to every line item built during this task.
                SummaryPrintWorker.LineItem.StripNewlines = Velneto.RetailPlatform.Config.Cfg.GetBool(
                    mComponentName, "RemoveNewlinesFromProductNames", false);

                // A null name is logged and fails; the cleanup below still runs.
                if (bstrTaskName == null)
                {
                    Log.LogErr("SummaryPrintWorker passed a null task name");
                }
                else if (bstrTaskName == "DeleteLocalSummaryPrints")
                {
                    DoDeleteLocalSummaryPrints(nOrderID, bstrTaskName, out bWorkingAsync, out bSuccess, out reason);
                }
                else if (bstrTaskName == "Summary" || bstrTaskName == "DestinationSummary")
                {
                    // Summary and DestinationSummary both run the per-destination summaries.
                    DoDestinationSummaries(nOrderID, bstrTaskName, out bWorkingAsync, out bSuccess, out reason);
                }
                else if (bstrTaskName == "OrderSummary")
                {
                    DoOrderSummary(nOrderID, bstrTaskName, out bWorkingAsync, out bSuccess, out reason);
                }
                else if (bstrTaskName == "ThermalReceipt")
                {
                    DoThermalReceipt(nOrderID, bstrTaskName, out bWorkingAsync, out bSuccess, out reason);
                }
                else
                {
                    Log.LogErr("SummaryPrintWorker does not recognize task name: \"{0}\"", bstrTaskName);
                }
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged here so cleanup, NeverFail and the recipe refresh
                // still run.
                Log.LogErr("Exception caught in SummaryPrintWorker when working on order with ID {0}: {1}",
                    nOrderID, ex.ToString());
            }

            // Clean up BO Objects
            if (mOrder != null)
            {
                // Disposal errors are swallowed so cleanup always reaches the field resets below.
                try
                {
                    mOrder.Dispose();
                }
                catch { }
            }
            if (mProductDestinationProps != null)
            {
                try
                {
                    mProductDestinationProps.Dispose();
                }
                catch { }
            }

            // Set member variables back to null, as a reminder that they are required for a specific job, and is not held on to
            mOrderID = -1;
            mOrder = null;
            mProducts = null;
            // Clearing the fulfilment collection makes the next task load it for its own order.
            mLocalPrintsCollection = null;
            mDestination = null;
            mSummaryPrintIdentifier = null;
            mProductDestinationProps = null;
            // The per-order processing flags are reset so creatives or non-local products of one
            // order do not affect the next.
            mOrderContainsCreatives = false;        
            mOrderHasNonLocalProducts = false;
            
            // Check for alternative to indicate "success" when the original result is failure
            if (!bSuccess)
            {
                // NeverFail reports any failure as success; the warning below is the only trace of
                // the suppressed failure.
                bSuccess = Velneto.RetailPlatform.Config.Cfg.GetBool(mComponentName, "NeverFail", false);
                if (bSuccess)
                {
                    Log.LogWarn("Suppressing failure of task \"{0}\" for order {1}", bstrTaskName, nOrderID);
                }
            }

            // Set the flag to be true as we want to refresh recipe
            Log.LogDebug("setSetShouldRefreshRecipe to true");
            // Called after every task, successful or not.
            _callbackPtr.SetShouldRefreshRecipe(true);

            Log.LogDebug("SummaryPrintWorker.DoTask({0},\"{1}\") has {2}",
                nOrderID, bstrTaskName, bSuccess ? "completed successfully" : "failed");
        }

        #endregion IWorkerComponent Members

        #region Methods
        /// <summary>
        /// Loads the order into a new ShoppingCart and builds a PricingCalculator from it,
        /// replacing the _OrderAccessor field as a side effect. With mixed-order OSPs on, the cart
        /// loads only products this system fulfils: DPS keeps service levels above 1, others keep
        /// level 1, the same split that GetProductCollectionForCurrentDestination applies to the
        /// product collection. Returns null if loading fails.
        /// </summary>
        private PricingCalculator GetPricingCalculatorFromCart(int nOrderID)
        {
            // Local that shadows the field of the same name; callers assign the returned
            // calculator to the field themselves.
            PricingCalculator _pricingCalc = null;
            try
            {                
                // A new accessor per call replaces any left from an earlier order.
                _OrderAccessor = new ShoppingCartOrderAccessor();
                ShoppingCart cart = new ShoppingCart();
                if (mPrintMixedOrderOSPs) {
                    if (Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsDPS) {
                        cart.DoLoadProductConfirmation = delegate(IRow productRow) { 
                            return (productRow["serviceLevel"] != null && (int?)productRow["servicelevel"] > 1); 
                        };
                    } else {
                        cart.DoLoadProductConfirmation = delegate(IRow productRow) { 
                            return (productRow["serviceLevel"] != null && (int?)productRow["servicelevel"] == 1); 
                        };
                    }
                }
                cart.LoadFromOrderSynchronously(nOrderID);
                // The load filter is cleared right after loading so it does not affect later use
                // of the cart.
                cart.DoLoadProductConfirmation = null;
                _pricingCalc = new PricingCalculator();
                // The accessor is initialized from the cart before the calculator is initialized
                // from the accessor.
                _OrderAccessor.InitFromOrder(cart);
                _pricingCalc.InitFromOrder(_OrderAccessor);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker when getting shopping cart for order with ID {0}: {1}",
                            nOrderID, ex.ToString());
                return _pricingCalc;
            }
            return _pricingCalc;
        }

        /// <summary>
        /// Deletes every product with factory id SummaryPrintSpec from the local fulfilment
        /// collection of the configured print fulfiller worker, then saves the order. Finding none
        /// counts as success.
        /// </summary>
        private void DoDeleteLocalSummaryPrints(int nOrderID, string bstrTaskName,
                                                out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            // SummaryPrintWorker does the processing synchronously and never returns asynchronously,
            // so bWorkingAsync will always be false
            bWorkingAsync = false;

            bSuccess = false;
            reason = 0;    //ignored by host

            mOrderID = nOrderID;

            // Get order object from BOFactory
            mOrder = GetOrder();
            if (mOrder == null)
            {
                return;
            }
            // The collection may already have been loaded earlier in this task; otherwise it is
            // fetched for the configured fulfiller worker.
            if (mLocalPrintsCollection == null)
            {
                IRpBOOrderHelper helper = new RpBOOrderHelper();
                mLocalPrintsCollection = helper.GetProductFulfillCollection(mBOFactory, mOrderID, mPrintFulfillerWorkerName);
            }

            // Find the summary prints in the local print collection
            string filter = "factoryid = 'SummaryPrintSpec'";
            IRow[] summaryPrintRows = null;
            // The two collection kinds are searched through different calls with the same filter
            // string.
            if( mLocalPrintsCollection.IsGetAllRowsCollection )
            {
                summaryPrintRows = mLocalPrintsCollection.FindRows( filter );
            }
            else
            {
                summaryPrintRows = mLocalPrintsCollection.GetRows( true, filter );
            }

            if (summaryPrintRows == null || summaryPrintRows.Length == 0)
            {
                Log.LogInfo("SummaryPrintWorker.DoDeleteLocalSummaryPrints - no summary prints found for local print fulfillment (order id = {0})",
                            mOrderID);
                // if no summary prints are found, this is fine!   There weren't any to delete, so all is well!
                bSuccess = true;
                return;
            }

            // remove each summary print row from the collection and log it
            for (int i = 0; i < summaryPrintRows.Length; i++)
            {
                // The id is read before DeleteRow so it can still be logged afterwards.
                int id = (int)summaryPrintRows[i]["productID"];
                mLocalPrintsCollection.DeleteRow(summaryPrintRows[i]);
                Log.LogInfo("SummaryPrintWorker.DoDeleteLocalSummaryPrints - deleted summary print product (order id = {0}) (product id = {1})",
                            mOrderID, id);
            }

            // save the order if any deletes take place
            try
            {
                // One Update after all deletions writes them together; bSuccess stays false if it
                // throws.
                mOrder.Update( true );
                bSuccess = true;
            }
            catch (Exception e)
            {
                Log.LogErr("SummaryPrintWorker.DoDeleteLocalSummaryPrints - exception caught when updating order with ID {0} after deleting summary prints: {1}",
                           mOrderID, e.ToString());
            }
        }

        /// <summary>
        /// Produces one summary print per distinct fulfilled destination in the product list. It
        /// stops at the first destination that fails, but still saves the changes made so far
        /// before reporting failure.
        /// </summary>
        private void DoDestinationSummaries(int nOrderID, string bstrTaskName,
                                            out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            // SummaryPrintWorker does the processing synchronously and never returns asynchronously,
            // so bWorkingAsync will always be false
            bWorkingAsync = false;

            bSuccess = false;
            reason = 0;    //ignored by host

            mOrderID = nOrderID;

            // Get order object from BOFactory
            mOrder = GetOrder();
            if (mOrder == null)
            {
                return;
            }

            // Get the collection of products
            mProducts = GetProductCollection();
            if (mProducts == null)
            {
                return;
            }

            // Get the unique destinations where products need to be printed
            string[] destinations = GetDestinations();
            // Null means GetDestinations hit an error; an empty array means no destinations and
            // falls through to success.
            if (destinations == null)
            {
                return;
            }

            // The calculator and _OrderAccessor are built once and shared by every destination.
            _pricingCalc = GetPricingCalculatorFromCart(mOrderID);

            // For each destination, build a summary print and insert it into the product collection, remove old ones
            bool orderChanged = false;
            // ok holds the last destination's result; the loop breaks on false, so a failure is
            // what remains for the check below.
            bool ok = true;
            for (int destIdx = 0; destIdx < destinations.Length; destIdx++)
            {
                // Null destination values in the product list are skipped.
                if (destinations[destIdx] != null)
                {
                    mDestination = destinations[destIdx];
                    Log.LogDebug("SummaryPrintWorker is starting work on destination \"{0}\" for order {1}",
                                 mDestination, mOrderID);

                    // For each destination produce a summary page, if not disabled
                    ok = ProcessDestination(ref orderChanged, _pricingCalc, _OrderAccessor);

                    Log.LogDebug("SummaryPrintWorker is done work on destination \"{0}\" for order {1}",
                                 mDestination, mOrderID);

                    if (!ok)
                    {
                        break;
                    }
                }
            }

            // If we made any changes, update the record in the database
            if (orderChanged)
            {
                // Saved even when a later destination failed, so summary prints added for earlier
                // destinations persist.
                try
                {
                    mOrder.Update(true);
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught when updating order with ID {0} at end of summary print insertion: {1}",
                               mOrderID, ex.ToString());
                    return;
                }
            }

            if (!ok)
            {
                // Failed!
                return;
            }

            // Success!
            bSuccess = true;
        }

        /// <summary>
        /// Produces the whole-order summary print with mDestination null, which makes the helpers
        /// use the order-level config names and include products from every flagged destination.
        /// Disabled summary printing counts as success, while finding no products leaves bSuccess
        /// false.
        /// </summary>
        private void DoOrderSummary(int nOrderID, string bstrTaskName,
                                    out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            // SummaryPrintWorker does the processing synchronously and never returns asynchronously,
            // so bWorkingAsync will always be false
            bWorkingAsync = false;

            bSuccess = false;
            reason = 0;    //ignored by host

            mOrderID = nOrderID;

            // Get order object from BOFactory
            mOrder = GetOrder();
            if (mOrder == null)
            {
                return;
            }

            // If summary printing is not allowed for the order as a whole, we are done
            mDestination = null;
            // mDestination is cleared first because SummaryPrintsAllowed picks its config name by
            // whether it is null.
            if (!SummaryPrintsAllowed())
            {
                bSuccess = true;
                return;
            }

            // Get the collection of products 
            if (mPrintMixedOrderOSPs) 
            {
                // Mixed-order mode narrows the collection to the service levels this system
                // fulfils, so an empty result means nothing of this order is printed here.
                mProducts = GetProductCollectionForCurrentDestination();
            } else 
            {
                mProducts = GetProductCollection();
            }
            
            // Check to see if any products were retrieved for the order / destination. If not it's okay to exit
            if (mProducts == null || (mPrintMixedOrderOSPs && mProducts.RowCount == 0) ) 
            {
                // bSuccess stays false on this exit; only NeverFail in DoTask turns it into
                // success.
                return;
            }

            // get the Pricing Service
            _pricingCalc = GetPricingCalculatorFromCart(mOrderID);

            // get the list of products if we are using alternative OSPs
            if (UseAlternateOSPForCreatives)
            {
                // Creative prefixes must be loaded before ProcessDestination, because
                // BuildLineItemList marks creatives from them and AddProduct then picks the -Alt
                // templates.
                _printFinishingProductIdList = GetCreativesProductList();
            }

            // Process the order - there is no destination for the "whole order" summary print
            // Note that all products go into the order summary print, since the destinations for the products are encoded with the barcode
            bool orderChanged = false;
            // bChanges is passed by ref so removals and additions inside ProcessDestination mark
            // the order for saving.
            bool   ok = ProcessDestination(ref orderChanged, _pricingCalc, _OrderAccessor);

            // If we made any changes, update the record in the database
            if (orderChanged)
            {
                try 
                {
                    mOrder.Update( true );
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught when updating order with ID {0} at end of order summary print insertion: {1}", 
                               mOrderID, ex.ToString());
                    return;
                }
            }

            // did we have an error?
            if (!ok)
            {
                // Failed!
                return;
            }

            // Success!
            bSuccess = true;
        }

        /// <summary>
        /// Renders a thermal receipt through the receipt exporter device into the order's
        /// customer-assets folder, then adds each page image page_image_1.jpg, page_image_2.jpg and
        /// so on as a system-generated product and saves the order. A disabled thermal receipt
        /// leaves bSuccess false.
        /// </summary>
        private void DoThermalReceipt(int nOrderID, string bstrTaskName,
                                      out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            bWorkingAsync = false;
            bSuccess = false;
            reason = 0;    //ignored by host

            mOrderID = nOrderID;

            // Get order object from BOFactory
            mOrder = GetOrder();
            if (mOrder == null)
            {
                return;
            }
            // Get the collection of products
            mProducts = GetProductCollection();
            if (mProducts == null)
            {
                return;
            }
            // If thermal receipt printing is not allowed for the order as a whole, we are done
            if (!ThermalReceiptEnabled)
            {
                return;
            }

            // The exporter device writes pages into this folder and the loop below reads them back
            // from it.
            string outputFolder = Velneto.RetailPlatform.Config.PathAccessor.Qualify( "{customer-assets-root}\\Order_" + mOrderID );
            MyReceiptPrinterDevice.OutputDirectory = outputFolder;

            // Context for the receipt layout: order id, loaded cart, one block builder helper per
            // configured subkey keyed by subkey name, and the secondary-receipt flag.
            Hashtable helperHash = new Hashtable();
            helperHash.Add("database-orderid", mOrderID);

            ShoppingCart cart = new ShoppingCart();
            // The cart is loaded here without the mixed-order filter used on the pricing path.
            cart.LoadFromOrderSynchronously( mOrderID );
            helperHash.Add("shopping-cart", cart);

            string blockBuilderSection = @"SummaryPrintWorker\ReceiptBlockBuilderData";
            string[] blockBuilderKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(blockBuilderSection);

            foreach (string currentKey in blockBuilderKeys)
            {
                // A helper that fails to load is still added, as null, under its key.
                helperHash.Add(currentKey, CreateBlockBuilderHelper(blockBuilderSection + @"\" + currentKey, cart));
            }

            // The secondary receipt key values should not really be used by this worker
            helperHash.Add("secondary-receipt", false);

            // The layout file comes from config, and one copy is rendered.
            MyReceiptPrinter.ReceiptLayoutDataStore = Cfg.GetString( mComponentName, "ThermalReceiptLayoutFile" );
            MyReceiptPrinter.Copies = 1;

            Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err = default(Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType);

            // Just render the receipt to receipt printer device
            if (MyReceiptPrinter.CreateReceipt(helperHash))
            {
                // The handler is attached only around this print and removed after the wait.
                MyReceiptPrinter.OnReceiptProgress += new ReceiptProgressEventHandler(MyReceiptPrinter_OnReceiptProgress);
                mReceiptDoneEvent.Reset();
                MyReceiptPrinter.PrintReceipt();

                // Blocks with no timeout until the handler sees Error, Warning or Finished; what
                // follows does not depend on which of them arrived.
                mReceiptDoneEvent.WaitOne();
                MyReceiptPrinter.OnReceiptProgress -= new ReceiptProgressEventHandler(MyReceiptPrinter_OnReceiptProgress);
                Log.LogDebug("DoThermalReceipt: receipt pages generated");

                // Pages are numbered from 1 and the loop stops at the first missing file, so a gap
                // ends the page list.
                for (int page = 1; File.Exists(outputFolder + "\\page_image_" + page + ".jpg"); page++)
                {
                    // Create a product to be fulfilled and add it to the order
                    string printThisFile = outputFolder + "\\page_image_" + page + ".jpg";
                    // Each page calls AddThermalReceipt again, which re-reads the destination and
                    // identifier from config.
                    ProductInfo pinfo = AddThermalReceipt();

                    // Use identical input params for all pages
                    InputMedia inputMedia = new InputMedia();
                    inputMedia.MediaFormat = "SystemGenerated";

                    FileImageSource fileSource = new FileImageSource();
                    fileSource.OriginalFileName = printThisFile;
                    fileSource.MediaObj = inputMedia;

                    ImageEdits imageEdit = new ImageEdits(fileSource);
                    ProductEdits productEdit = new ProductEdits(imageEdit);

                    pinfo.AddInput(productEdit);

                    // A failed page returns before mOrder.Update below, leaving bSuccess false.
                    if (pinfo.AddObjectToOrder((IBusinessObj)mOrder, null, new DummyCheck(), out err) == null)
                    {
                        Log.LogErr("DoThermalReceipt: ProductInfo failed to add itself to the order: err={0}", err);
                        return;
                    }
                }

                // All pages are saved together after the loop.
                mOrder.Update();
                bSuccess = true;
            }
            else
            {
                Log.LogErr("DoThermalReceipt: CreateReceipt failed");
            }
        }

        /// <summary>
        /// Any terminal event, including Error and Warning, releases DoThermalReceipt; other event
        /// types are ignored.
        /// </summary>
        private void MyReceiptPrinter_OnReceiptProgress(object sender, ReceiptProgressEventArgs e)
        {
            switch (e.EventType)
            {
            case ProgressEventType.Error:
            case ProgressEventType.Warning:
            case ProgressEventType.Finished:
                mReceiptDoneEvent.Set();
                break;
            }
        }

        #region Helper functions
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal, e.g. O'Brien
        /// becomes O''Brien; null passes through.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the helper named by the Assembly and Type values under the given config key,
        /// calling a constructor that takes the cart. Each step logs its own failure; a failed load
        /// or type lookup makes the later steps throw and log as well, and null is returned.
        /// </summary>
        private object CreateBlockBuilderHelper(string key, ShoppingCart cart)
        {
            object newObj = null;

            string assemblyName = Cfg.GetString(key, "Assembly");
            string typeName = Cfg.GetString(key, "Type");

            Assembly assembly = null;
            System.Type type = null;

            try
            {
                // Assembly.Load takes an assembly name, not a file path.
                assembly = Assembly.Load(assemblyName);
            }
            catch (Exception ex)
            {
                Log.LogErr("CreateBlockBuilderHelper: exception while loading assembly {0}: {1}",
                    assemblyName, ex.ToString());
            }

            try
            {
                type = assembly.GetType(typeName, true, false);
            }
            catch (Exception ex)
            {
                Log.LogErr("CreateBlockBuilderHelper: exception while getting type {0} from assembly {1}: {2}",
                    typeName, assemblyName, ex.ToString());
            }

            try
            {
                // The cart is the only constructor argument.
                newObj = Activator.CreateInstance(type, new object[] { cart });
            }
            catch (Exception ex)
            {
                Log.LogErr("CreateBlockBuilderHelper: exception creating instance of {0}: {1}",
                    typeName, ex.ToString());
            }

            return newObj;
        }

        /// <summary>
        /// Logger created on first use.
        /// </summary>
        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(mComponentName);
                }

                return mLog;
            }
        }

        /// <summary>
        /// Fetches the order business object for mOrderID, creating the BOFactory on the first call
        /// and reusing it afterwards. Returns null, after logging, if creating the factory, the
        /// lookup or the IRow cast fails.
        /// </summary>
        private IRow GetOrder()
        {
            // Get the order object from the database
            try
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception thrown when creating BO Factory: {0}", ex.ToString());
                return null;
            }
            IBusinessObj boObject = null;
            try
            {
                boObject = mBOFactory.GetBO("order", mOrderID, true);
                if (boObject == null)
                {
                    Log.LogErr("BOFactory returned null for order with ID {0}", mOrderID);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception thrown when getting order object for ID {0}: {1}", mOrderID, ex.ToString());
                return null;
            }

            // Verify that we have an IRow object
            IRow ret = boObject as IRow;
            if (ret == null)
            {
                Log.LogErr("Error when casting order BO to IRow for order with ID {0}", mOrderID);
            }
            return ret;
        }

        /// <summary>
        /// Returns the order's full product collection, or null after logging.
        /// </summary>
        private IRowCollection GetProductCollection()
        {
            // Get all the products in the order
            IRowCollection allProds = null;
            try
            {
                allProds = (IRowCollection)mOrder.GetChild("ProductCollection", true);
                if (allProds == null)
                {
                    Log.LogErr("Null returned when trying to get product collection from order for order id {0}", mOrderID);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when getting product collection from order for order with ID {0}: {1}",
                            mOrderID, ex.ToString());
            }

            return allProds;
        }

        /// <summary>
        /// Like GetProductCollection, but clears the rows this system does not fulfil: on DPS those
        /// at service level 1, elsewhere those above 1. Rows without a service level are kept. Rows
        /// are collected first and cleared afterwards so the index loop does not see the collection
        /// change.
        /// </summary>
        private IRowCollection GetProductCollectionForCurrentDestination()
        {
            // Get all the products in the order
            IRowCollection allProds = null;
            try
            {
                allProds = (IRowCollection)mOrder.GetChild("ProductCollection", true);
                if (allProds == null)
                {
                    Log.LogErr("Null returned when trying to get product collection from order for order id {0}", mOrderID);
                }
                
                // create a list to hold some IRow objects that will have to be removed from the collection
                List<IRow> rowsToRemove = new List<IRow>();
                
                // determine which rows in the collection will have to be removed based on the presence and 
                // service level of the 'servicelevel' column
                for (int i = 0; i < allProds.RowCount; i++) {
                    object serviceLevel = allProds[i]["servicelevel"];
                    // && binds tighter than ||, so this reads (DPS and level 1) or (not DPS and
                    // level above 1).
                    if (MultiheadHelper.IsDPS && serviceLevel != null && (int?)serviceLevel == 1 
                        || !MultiheadHelper.IsDPS && serviceLevel != null && (int?)serviceLevel > 1) {
                        rowsToRemove.Add(allProds[i]);
                    }
                }
                
                // remove the IRows that were not caught by the destination filter
                foreach (IRow row in rowsToRemove) {
                    allProds.ClearRow(row);
                }

            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when getting product collection from order for order with ID {0}: {1}",
                            mOrderID, ex.ToString());
            }

            return allProds;
        }

        /// <summary>
        /// Loads the ProductDestinationProperty collection once per task; DoTask disposes it and
        /// clears the field, so the next task loads it again.
        /// </summary>
        private IRowCollectionBase GetProductDestinationProps()
        {
            // See if we already got this collection
            if (mProductDestinationProps != null)
            {
                return mProductDestinationProps;
            }

            // Get the collection of properties related to product destinations
            try
            {
                mProductDestinationProps = (IRowCollectionBase)mBOFactory.GetBO("ProductDestinationPropertyCollection", true);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when getting ProductDestinationProperty collection: {0}", ex.ToString());
            }

            return mProductDestinationProps;
        }

        /// <summary>
        /// Lists the distinct fulfilled destinations in mProducts. Returns an empty array when
        /// there are none and null only on an exception, which the caller treats as failure.
        /// </summary>
        private string[] GetDestinations()
        {
            string[] ret = null;    // null indicates an error

            // Get the unique destination values present in the product collection.
            try
            {
                // A null return from GetUniqueFieldList is treated as no destinations.
                object[] destElems = mProducts.GetUniqueFieldList(mDestinationField);
                if (destElems == null)
                {
                    ret = new string[0];
                }
                else
                {
                    ret = new string[destElems.Length];
                    for (int i = 0; i < destElems.Length; i++)
                    {
                        ret[i] = (string)destElems[i];
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when getting unique destinations from product collection from order for order with ID {0}: {1}",
                            mOrderID, ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Builds and adds the summary print pages for the current mDestination, or for the whole
        /// order when it is null. Returns true on success and on every deliberate skip (disabled,
        /// no destination, empty identifier, nothing to list, already fulfilled), and false only on
        /// errors. bChanges is set once any product is removed or added so the caller saves the
        /// order.
        /// </summary>
        private bool ProcessDestination(ref bool bChanges, PricingCalculator _pricingCalc, ShoppingCartOrderAccessor _OrderAccessor)
        {
            // Sanity check for summary prints being allowed at the destination we are processing
            if (mDestination != null && !SummaryPrintsAllowed())
            {
                Log.LogDebug("Destination Summary Prints disabled for destination \"{0}\"", mDestination);
                return true;
            }

            // Get information necessary to decide whether to produce a summary page, and what order and kind, from config
            if (mDestination != null)
            {
                // A destination summary print is added at its own destination.
                mPrintDestination = mDestination;
            }
            else
            {
                // For order summary prints, the print destination is determined by config property OrderSummaryPrintDestination
                if (MultiheadHelper.IsDPS)
                {
                    // On DPS the order summary is always considered on this system.
                    Log.LogInfo("Order summary will be added on this system as this is a DPS system");
                }
                else if (mPrintMixedOrderOSPs) {
                    Log.LogInfo("Order summary will be added on this system as Mixed Order OSPs are turned on and we have products to fulfill");
                }
                else
                {
                    Log.LogInfo("Determine if the order summary will be added on this system as this is not a DPS system");

                    // On a non-DPS system without mixed-order OSPs, the order summary is added
                    // here only when no product has a service level above 1; otherwise the method
                    // returns success without adding one.
                    IRow[] allProds = mProducts.FindRows();

                    bool isLocalSo = true;
                    foreach (IRow p in allProds)
                    {
                        object ss = p["servicelevel"];
                        if ((ss != null) && ((int)ss > 1))
                        {
                            Log.LogInfo("Found product in order with service level {0} > 1, indicate that not all products are going to be fulfilled on this system",
                                        (int)ss);
                            isLocalSo = false;
                            break;
                        }
                    }

                    if (isLocalSo)
                    {
                        Log.LogInfo("All products will be fulfilled on this system, will attempt to add an Order Summary Print Product to the order");
                    }
                    else
                    {
                        Log.LogInfo("Not adding an Order Summary Print Product since it will be added on another system");
                        return true;
                    }
                }

                // Three outcomes: null on error (fail), empty when no destination is flagged and
                // enabled (skip), otherwise the chosen destination.
                mPrintDestination = GetOrderSummaryPrintDestination();
                if (mPrintDestination == null)
                {
                    // We couldn't find the destination for the print
                    return false;

                }
                if (mPrintDestination.Length == 0)
                {
                    // No destination for the print defined => skip
                    Log.LogInfo("Skipping Order Summary Print generation, because no destination is configured to receive order summary prints");
                    return true;
                }
            }

            // Same three-way result: null fails, empty skips, any other value is the product to
            // add.
            mSummaryPrintIdentifier = GetSummaryPrintIdentifier(mPrintDestination);
            if (mSummaryPrintIdentifier == null)
            {
                Log.LogWarn("Skipping {0}, because there was a problem getting the {1} Summary Print Product Identifier",
                            SummaryPrintType(), mDestination == null ? "Order" : "");
                return false;
            }
            if (mSummaryPrintIdentifier.Length == 0)
            {
                Log.LogInfo("Skipping {0}, because the {1} Summary Print Product Identifier is empty",
                            SummaryPrintType(), mDestination == null ? "Order" : "");
                return true;
            }
            // If the processing we're doing now is for all destinations, i.e., we're doing the
            // whole order summary print, get sorted list of all product records, otherwise
            // get list of product records corresponding to current destination
            IRow[] productRecords = GetSortedProductRecordsForCurrDestination();
            if (productRecords == null)
            {
                Log.LogWarn("Skipping {0}, because we failed to get a sorted list of products to summarize", SummaryPrintType());
                return false;
            }

            // Build a list of line items (i.e., product, quantity pairs)
            ArrayList lineItems = null;
            ArrayList recordsToDelete = null;
            int mediaSurface = -1;
            // Also returns the stale summary prints to delete and the media surface to stamp on
            // the new pages.
            if (!BuildLineItemList(productRecords, out lineItems, out recordsToDelete, out mediaSurface, _pricingCalc))
            {
                Log.LogWarn("Skipping {0}, because there was an error while trying to build the line item list",
                            SummaryPrintType());

                return false;
            }

            // Delete any stale summary print products from the order
            if (recordsToDelete != null && recordsToDelete.Count > 0)
            {
                foreach (IRow prod in recordsToDelete)
                {
                    // For an order with no originalorderid, a fulfilled stale order summary means
                    // no new summary is added; the method returns success at that row.
                    if (mOrder["originalorderid"] == null && mDestination == null && prod["datefulfilled"] != null)
                    {
                        Log.LogInfo("Skipping Order Summary Print generation, because this order already has one fulfilled");
                        return true;
                    }
                    try
                    {
                        Log.LogInfo("Removing stale summary print product (order id = {0}) (product id = {1}) (productidentifier = '{2}') (destination = '{3}')",
                                    mOrderID, prod.Id, prod[mProductIDField], prod[mDestinationField]);
                    }
                    catch { }
                    // Each removal marks the order changed even if new pages are not added later.
                    RemoveProduct(prod);
                    bChanges = true;
                }
                // The collection is updated and the records re-read so the removed prints no
                // longer appear in productRecords.
                mProducts.Update();
                productRecords = GetSortedProductRecordsForCurrDestination();
            }

            // Sanity check - should we produce a summary print?
            if (lineItems == null || lineItems.Count == 0)
            {
                Log.LogInfo("Skipping {0}, because line item list is empty", SummaryPrintType());
                return true;
            }

            int numLineItemsPerPage = 0;

            // Computed before GetTextHoleInformation because each TextHole resolves its value in
            // its constructor and reads this flag then.
            foreach (IRow v in productRecords)
            {
                int? serviceLevel = (int?)v["servicelevel"];

                if (serviceLevel.HasValue && serviceLevel.Value > 1)
                {
                    mOrderHasNonLocalProducts = true;
                }
            }

            // Get information about the "text holes" for text fields that are not line item fields (e.g., compelte order price, vendor id), repeated fields (e.g., labid, order id), and static fields (e.g., ship to address)
            ArrayList textHoles = null;
            // The line item count is passed so the Scan Code Text token can depend on it.
            if (!GetTextHoleInformation(out numLineItemsPerPage, out textHoles, _pricingCalc, mSummaryPrintIdentifier, lineItems.Count))
            {
                Log.LogWarn("Skipping {0}, because we failed to get text hole information for product \"{1}\"",
                            SummaryPrintType(), mSummaryPrintIdentifier);

                return false;
            }

            // Figure out how many summary print pages we need
            _numPagesNeeded = (lineItems.Count + numLineItemsPerPage - 1) / numLineItemsPerPage;

            // determine if we will need to do a 2nd page to hold the QR Code
            // if we're going to need a 2nd page then increment the page count
            if (_makeQRCode && lineItems.Count > 4)
            {
                _secondSheet = true;
                _numPagesNeeded++;
            }
            else
            {
                _secondSheet = false;
            }

            // Reset per destination; AddSummaryPrint appends every page here for the barcode's
            // summary print count.
            _summaryPrints = new List<IRow>();

            // Add summary print product(s)
            for (int page = 0; page < _numPagesNeeded; page++)
            {
                // Determine which line items go on this page
                int firstIndex = page * numLineItemsPerPage;
                int num = numLineItemsPerPage;
                if (firstIndex + num > lineItems.Count)
                {
                    num = lineItems.Count - firstIndex;
                }

                // Add the summary print product
                IRow sump = AddSummaryPrint(mediaSurface, _pricingCalc, _OrderAccessor, page + 1 == _numPagesNeeded, productRecords);
                
                if (sump == null)
                {
                    Log.LogWarn("Skipping {0}, because we failed to add the summary print product to the order",
                                SummaryPrintType());
                    return false;
                }

                // if we need a 2nd page and we're at the last page, get the text hole information
                // for the 2nd product identifier
                if (_secondSheet && (page + 1 == _numPagesNeeded) && mSummaryQRPrintIdentifier != null)
                {
                    if (!GetTextHoleInformation(out numLineItemsPerPage, out textHoles, _pricingCalc,
                                                mSummaryQRPrintIdentifier, lineItems.Count))
                    {
                        Log.LogWarn("Skipping {0}, because we failed to get text hole information for product \"{1}\"",
                                    SummaryPrintType(), mSummaryQRPrintIdentifier);

                        return false;
                    }
                }

                // Set the summary print product modified indicator
                bChanges = true;

                // Set all the text holes

                // Get the text line collections
                bool ok = true;

                // Text goes into the product's TextLineCollection under the hole names; line items
                // use ProductIdN, QuantityN and ProductPriceN, numbered from 1 on each page.
                INameValueCollection textLineCollection = GetTextLineCollection(sump);
                if (textLineCollection == null)
                {
                    ok = false;
                }

                // Set line items
                if (ok)
                {
                    for (int i = 0; i < num; i++)
                    {
                        LineItem li = (LineItem)lineItems[firstIndex + i];
                        if (!SetLineItemText(textLineCollection, i + 1, li))
                        {
                            ok = false;
                            break;
                        }

                        // Thumbnails are drawn only for line items that got a first product record
                        // id in BuildLineItemList.
                        if (_makeQRCode && ok && li.FirstProductRecordID != 0)
                        {
                            AddThumbnailsToLineItem(sump, li, i + 1);
                        }
                    }
                }

                // Set other text holes
                if (ok && textHoles != null)
                {
                    for (int i = 0; i < textHoles.Count; i++)
                    {
                        TextHole hole = (TextHole)textHoles[i];
                        // Page number and count are 1-based so holes that reference them format
                        // per page.
                        if (!SetTextHoleText(textLineCollection, hole, page + 1, _numPagesNeeded))
                        {
                            ok = false;
                            break;
                        }
                    }
                }

                // Bail out if there was an error
                if (!ok)
                {
                    // Try to delete the partial summary print product from the order
                    try
                    {
                        // Only the failing page is removed; pages added earlier in this loop stay,
                        // and bChanges is already true.
                        mProducts.DeleteRow(sump);
                    }
                    catch { }
                    Log.LogWarn("Skipping {0}, because we had an error setting text hole values on the Summary Print Product",
                                SummaryPrintType());
                    return false;
                }

                Log.LogInfo("{0} successfully added to order ({1} of {2})", SummaryPrintType(), page + 1, _numPagesNeeded);
            }

            return true;
        }

        /// <summary>
        /// Determine if this is Net2Retail order
        /// </summary>
        private bool OrderIsNet2Retail
        {
            // Reads the order's Net2Retail flag; a missing or non-boolean value throws in the
            // cast, is logged, and counts as false.
            get
            {
                bool net2Retail = false;
                try
                {
                    net2Retail = (bool)mOrder["Net2Retail"];
                }
                catch (Exception exc)
                {
                    Log.LogWarn("Exception caught when trying to access Net2Retail field of order {0}: {1}",
                                mOrderID, exc.ToString());
                }
                return net2Retail;
            }
        }

        /// <summary>
        /// Determine whether the proper configuration is present to allow the kind of summary print that we are handling
        /// </summary>
        /// <returns></returns>
        private bool SummaryPrintsAllowed()
        {
            // N2R orders use the Net2Retail-prefixed config names.
            return SummaryPrintsAllowed( OrderIsNet2Retail );
        }

        /// <summary>
        /// A config entry named EnabledValueName (destination) or OrderSummaryEnabledValueName
        /// (order), optionally prefixed with Net2Retail, holds the path of the real boolean. A
        /// missing or empty entry means allowed, and an exception also leaves the result true.
        /// </summary>
        private bool SummaryPrintsAllowed( bool useNet2RetailConfigValues )
        {
            bool ret = true;

            int pos = -1;
            // E.g. an N2R order summary reads the entry Net2RetailOrderSummaryEnabledValueName.
            string valueName = useNet2RetailConfigValues ? "Net2Retail" : "";

            try
            {
                // Ask the config store
                string svn = null;
                if (mDestination != null)
                {
                    valueName += @"EnabledValueName";
                    svn = Cfg.GetString(mComponentName, valueName);
                }
                else
                {
                    valueName += @"OrderSummaryEnabledValueName";
                    svn = Cfg.GetString(mComponentName, valueName);
                }
                if (svn == null || svn.Length == 0)
                {
                    return true;
                }

                // Account for substitution of destination name, if configured
                if (mDestination != null)
                {
                    // 13 is the length of [destination], and every occurrence is replaced. E.g.
                    // Printers\[destination]\Summary with destination Lab1 becomes
                    // Printers\Lab1\Summary, which CheckConfigValue splits into key Printers\Lab1
                    // and value Summary.
                    pos = svn.IndexOf(@"[destination]");
                    while (pos >= 0)
                    {
                        if (pos == 0)
                        {
                            svn = mDestination + svn.Substring(13);
                        }
                        else if (pos == svn.Length - 13)
                        {
                            svn = svn.Substring(0, pos) + mDestination;
                        }
                        else
                        {
                            svn = svn.Substring(0, pos) + mDestination + svn.Substring(pos + 13);
                        }
                        pos = svn.IndexOf(@"[destination]");
                    }
                }

                // Check the config value
                ret = CheckConfigValue(svn);
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when trying to decide whether summary printing is enabled for {0}: {1}",
                            SummaryPrintType(), ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Splits a path at its last backslash into config key and value name, then reads that
        /// boolean: A\B\C gives key A\B and value C, Flag gives an empty key and value Flag, and A\
        /// gives key A and an empty value. An exception from the read yields false.
        /// </summary>
        private bool CheckConfigValue(string configValName)
        {
            bool ret = false;

            int pos = configValName.LastIndexOf(@"\");
            string keyPart = null;
            string valuePart = null;

            if (pos < 0)
            {
                keyPart = "";
                valuePart = configValName;
            }
            else if (pos == configValName.Length - 1)
            {
                keyPart = configValName.Substring(0, pos);
                valuePart = "";
            }
            else
            {
                keyPart = configValName.Substring(0, pos);
                valuePart = configValName.Substring(pos + 1);
            }

            try
            {
                // Check the value
                ret = Cfg.GetBool(keyPart, valuePart);
            }
            catch (Exception ex)
            {
                // Ignore
                Log.LogWarn("While checking whether summary prints are enabled for {0}, an exception was caught when calling Cfg.GetBool(\"{1}\",\"{2}\"): {3}",
                            SummaryPrintType(), keyPart, valuePart, ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Thermal receipts use the same indirection as summary prints: a config entry names the
        /// boolean path to check.
        /// </summary>
        private bool ThermalReceiptEnabled
        {
            get
            {
                bool ret = CheckConfigValue(
                    Cfg.GetString(mComponentName, (OrderIsNet2Retail ? "Net2Retail" : "") + "ThermalReceiptEnabledValueName"));
                return ret;
            }
        }

        /// <summary>
        /// Chooses among ProductDestinationProperty rows whose destinationPropertyName is true.
        /// Only destinations with an enabled = true row count, sorted by their preference property
        /// (default 100). With one, it wins; with several, the first that has pending local
        /// products wins, else the one with the lowest preference. Returns empty when none qualify
        /// and null on an exception.
        /// </summary>
        private string GetPrintDestination(string destinationPropertyName, string preferencePropertyName,
                                           Func<string, string> getPrintIdentifier)
        {
            string printDestination = null;

            // Get the collection of destinations.  We search the ProductDestinationProperty table for records
            // with a propertyname column equal to ordersummaryprintdestination and a propertyvalue column equal
            // to "true".  If we find more than one such record, we pick the destination with the lowest printpreference
            // index
            try
            {
                IRowCollectionBase coll = GetProductDestinationProps();

                string filter = "propertyname = '" + destinationPropertyName + "' AND propertyvalue = 'true'";
                IRow[] rows = coll.GetRows(true, filter);
                if (rows == null || rows.Length == 0)
                {
                    // Empty, not null, so the caller skips without failing.
                    printDestination = "";      // signals the caller that we didn't get an error, but that they don't need to produce the print
                }
                else
                {
                    CandidateDestination newCand = null;
                    List<KeyValuePair<int, CandidateDestination>> candidates = new List<KeyValuePair<int, CandidateDestination>>(rows.Length);
                    for (int i = 0; i < rows.Length; i++)
                    {
                        // A candidate object is reused after a disabled destination, since Init
                        // resets all its fields.
                        if (newCand == null)
                        {
                            newCand = new CandidateDestination();
                        }
                        // Init reads the enabled flag and preference from the same property
                        // collection.
                        newCand.Init(rows[i], coll, preferencePropertyName, filter, Log);
                        if (newCand.Enabled)
                        {
                            candidates.Add(new KeyValuePair<int, CandidateDestination>(newCand.PreferredOrder, newCand));
                            newCand = null;
                        }
                    }
                    // OrderBy is a stable sort, so equal preferences keep the order in which the
                    // rows were returned.
                    candidates = candidates.OrderBy(c => c.Key).ToList();

                    if (candidates.Count == 0)
                    {
                        printDestination = "";      // no enabled destination, nothing to produce
                    }
                    // Only one candidate
                    else if (candidates.Count == 1)
                    {
                        foreach (KeyValuePair<int, CandidateDestination> v in candidates)
                        {
                            printDestination = v.Value.Destination;
                        }
                    }
                    else
                    {
                        // Take the first candidate that has products to print at its destination.
                        // If any other candidate records are present, they have higher printpreference numbers
                        string firstCandidateDestination = null;
                        // E.g. A with preference 1 and no pending local products, B with
                        // preference 5 and some: B is chosen; if neither has any, A is used.
                        foreach (KeyValuePair<int, CandidateDestination> destination in candidates)
                        {
                            if (firstCandidateDestination == null)
                            {
                                firstCandidateDestination = destination.Value.Destination;
                            }

                            int numberOfItemsToPrintAtThisDestination = 0;
                            // Each candidate's own summary identifier is passed so existing
                            // summary prints there are not counted as products to print.
                            string matchValue = getPrintIdentifier(destination.Value.Destination);
                            bool thereAreProductsThatWillPrintAtThisDestination = ThereAreProductsThatWillPrintAtThisDestination(destination.Value.Destination, matchValue, out numberOfItemsToPrintAtThisDestination);
                            if (thereAreProductsThatWillPrintAtThisDestination)
                            {
                                // We found a candidate that has products to print at this destination
                                printDestination = destination.Value.Destination;

                                // Enough processing, quit the loop
                                break;
                            }
                        }

                        if (printDestination == null)
                        {
                            // If we didn't come up with a candidate that handles products for this order, make a guess (first one on the list of destinations)
                            printDestination = firstCandidateDestination;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetOrderSummaryPrintDestination order " +
                            "summary prints will not be generated for order {0}: {1}", mOrderID, ex.ToString());
            }
            return printDestination;
        }

        /// <summary>
        /// Order summary destination, checked against the summary identifier configured for each
        /// candidate.
        /// </summary>
        private string GetOrderSummaryPrintDestination()
        {
            return GetPrintDestination("OrderSummaryPrintDestination", "OrderSummaryPrintPreference",
				(destination) => GetSummaryPrintIdentifier(destination));
        }

        private string GetThermalReceiptPrintDestination()
        {
            return GetPrintDestination("ThermalReceiptPrintDestination", "ThermalReceiptPrintPreference",
				(destination) => GetThermalReceiptPrintIdentifier(destination));
        }

        /// <summary>
        /// Destination prints read SummaryPrintIdentifier, order prints
        /// OrderSummaryPrintIdentifier, for the given destination.
        /// </summary>
        private string GetSummaryPrintIdentifier(string printDestination)
        {
            string sourcePropertyName = null;
            if (mDestination != null)
            {
                sourcePropertyName = "SummaryPrintIdentifier";
            }
            else
            {
                sourcePropertyName = "OrderSummaryPrintIdentifier";
            }
            return GetPrintIdentifier(printDestination, sourcePropertyName);
        }

        /// <summary>
        /// Looks up the single ProductDestinationProperty value for the destination and property.
        /// No row or a null value returns empty (skip); several rows return null (error). In QR
        /// mode a found row is replaced by a portrait product chosen by destination.
        /// </summary>
        private string GetPrintIdentifier(string printDestination, string propertyName)
        {
            string productIdentifier = null;

            try
            {
                IRowCollectionBase coll = GetProductDestinationProps();

                string filter = "destination = '" + EscapeFilterValue(printDestination) + "' AND propertyname = '" + propertyName + "'";
                IRow[] rows = coll.GetRows(true, filter);
                if (rows == null || rows.Length == 0)
                {
                    productIdentifier = "";      // signals the caller that we didn't get an error, but that they don't need to produce the print
                }
                else if (rows.Length > 1)
                {
                    // Several matching rows leave productIdentifier null, which the callers treat
                    // as an error.
                    Log.LogErr("More than one record in ProductDestinationProperty collection matches this filter: \"{0}\"", filter);
                }
                else
                {
                    object pko = rows[0]["propertyvalue"];

                    // In QR mode the stored value is not used: the 5x7ThermalLP destination gets
                    // OrderSummaryPortrait5 and every other destination OrderSummaryPortrait4,
                    // which AddProduct maps to the portrait templates.
                    if (_makeQRCode)
                    {
                        if (printDestination == "5x7ThermalLP")
                        {
                            productIdentifier = "OrderSummaryPortrait5";
                        }
                        else
                        {
                            productIdentifier = "OrderSummaryPortrait4";       // ticket #1114080 - create new types for qr code printing
                        }
                    }
                    else if (pko == null || Convert.IsDBNull(pko))
                    {
                        productIdentifier = "";      // signals the caller that we didn't get an error, but that they don't need to produce the print
                    }
                    else
                    {
                        productIdentifier = (string)pko;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetPrintIdentifier({0},{1}): {2}",
                           printDestination, propertyName, ex.ToString());
            }

            return productIdentifier;
        }

        private string GetThermalReceiptPrintIdentifier(string printDestination)
        {
            return GetPrintIdentifier(printDestination, "ThermalReceiptPrintIdentifier");
        }

        /// <summary>
        /// Reads the text hole names defined for the summary product. ProductIdN holes set the line
        /// items per page to the highest N; QuantityN and ProductPriceN are filled by
        /// SetLineItemText and skipped; every other name becomes a TextHole whose value is resolved
        /// now. E.g. ProductId1 to ProductId8, Quantity1 to Quantity8 and OrderNumber give 8 per
        /// page and one TextHole.
        /// </summary>
        private bool GetTextHoleInformation(out int numProductEntries, out ArrayList textHoles,
                                            PricingCalculator _pricingCalc, string summaryPrintIdentifier,
                                            int lineItemCnt)
        {
            numProductEntries = 0;
            textHoles = null;

            IRowCollectionBase textHoleCollection = null;
            try
            {
                // Get the collection of text "holes" on the product, so we can fill in the needed info
                textHoleCollection = (IRowCollectionBase)mBOFactory.GetBO("TextHoleToProductXRefCollection", true);

                // Get the appropriate rows.
                IRow[] rows = textHoleCollection.GetRows(true, "productidentifier = '" + EscapeFilterValue(summaryPrintIdentifier) + "'");
                // An empty array passes this check and then fails the ProductIdN count below
                // unless a second sheet is being prepared.
                if (rows == null)
                {
                    Log.LogErr("Call to get text hole definitions for product \"{0}\" returned no rows", summaryPrintIdentifier);
                    return false;
                }

                for (int i = 0; i < rows.Length; i++)
                {
                    object obj = rows[i]["textholename"];
                    if (obj == null || Convert.IsDBNull(obj))
                    {
                        Log.LogWarn("Attempt to retrieve \"textholename\" from TextHoleToProductXRef for product \"{0}\" returned null", summaryPrintIdentifier);
                        continue;
                    }

                    // Get the text hole name
                    string name = obj.ToString();
                    if (name == null || name.Length == 0)
                    {
                        Log.LogWarn("Attempt to retrieve \"textholename\" from TextHoleToProductXRef for product \"{0}\" returned null or empty string", summaryPrintIdentifier);
                        continue;
                    }

                    // If this text hole is of the form 'ProductIdN', this is one of the line item lines on the page.
                    // Just keep track of the largest N, and handle the rest elsewhere.
                    if (name.IndexOf("ProductId") == 0)
                    {
                        string tail = name.Substring(9);
                        try
                        {
                            int val = Int32.Parse(tail);
                            if (val > numProductEntries)
                            {
                                numProductEntries = val;
                            }
                            continue;
                        }
                        catch { }
                    }

                    // Attempt to handle the quantity fields here -- mark them as handled => don't store them in list, the processing
                    // below has to stop in any case if numLineItemsPerPage is zero and we run across any of these text holes
                    if (name.IndexOf("Quantity") == 0)
                    {
                        // Quantity holes are only recognized with a numeric suffix; QuantityTotal,
                        // for example, becomes a TextHole.
                        string tail = name.Substring(8);
                        try
                        {
                            int val = Int32.Parse(tail);
                            continue;
                        }
                        catch { }
                    }

                    // Attempt to handle the line item price fields here -- mark them as handled => don't store them in list, the processing
                    // below has to stop in any case if numLineItemsPerPage is zero and we run across any of these text holes
                    if (name.IndexOf("ProductPrice") == 0)
                    {
                        string tail = name.Substring(12);
                        try
                        {
                            int val = Int32.Parse(tail);
                            continue;
                        }
                        catch { }
                    }

                    // Anything else, we can store it, it is being handled in SetTextHoleText() there
                    if (textHoles == null)
                    {
                        textHoles = new ArrayList();
                    }
                    // The TextHole captures mDestination and mOrderHasNonLocalProducts as they are
                    // now, so both must be set before this runs.
                    TextHole v = new TextHole(name, mOrder, mOrderID, mDestination, Log, _pricingCalc, lineItemCnt, mOrderHasNonLocalProducts);
                    textHoles.Add(v);
                }

                // Check for any overall problems with the text hole definitions
                if (numProductEntries == 0 && !_secondSheet)
                {
                    Log.LogErr("Did not find any text hole definitions for product \"{0}\" with text hole names of the form \"ProductIdN\", where N is an integer.  We cannot generate a summary print using this product.",
                               summaryPrintIdentifier);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetTextHoleInformation for summary print product \"{0}\": {1}",
                           summaryPrintIdentifier, ex.ToString());
                return false;
            }
            finally
            {
                // The collection is disposed on every path, including the early returns.
                if (textHoleCollection != null)
                {
                    textHoleCollection.Dispose();
                    textHoleCollection = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns product rows to summarize, sorted for duplicate merging. For a destination: rows
        /// at that destination plus the optional DestinationSummaryPrint-ProductFilter. For the
        /// order: rows at any destination flagged IncludeInOrderSummaryPrint, plus the QR or non-QR
        /// order filter, sorted by name for N2R orders and by product identifier otherwise. Null on
        /// errors.
        /// </summary>
        private IRow[] GetSortedProductRecordsForCurrDestination()
        {
            IRow[] results = null;
            try
            {
                // If the processing we're doing now is for all destinations, i.e., we're doing the
                // whole order summary print, get sorted list of all product records, otherwise
                // get list of product records corresponding to current destination
                if (mDestination != null)
                {
                    StringBuilder filter = new StringBuilder();
                    filter.Append(mDestinationField);
                    filter.Append(" = '");
                    filter.Append(EscapeFilterValue(mDestination));
                    filter.Append("'");

                    // A configured extra filter is ANDed with the destination match.
                    string extra = Cfg.GetString(mComponentName, "DestinationSummaryPrint-ProductFilter", "");
                    if (extra.Length > 0)
                    {
                        filter.Append(" AND ");
                        filter.Append(extra);
                    }

                    Log.LogDebug("SummaryPrintWorker.GetSortedProductRecordsForCurrDestination - Filter string = \"{0}\"",
                                 filter.ToString());
                    results = mProducts.FindRows(filter.ToString(), mProductIDField);
                    if (results == null)
                    {
                        Log.LogErr("Destination \"{0}\" was listed as a destination that appeared in the product list of order with ID {1}, but an attempt to find product rows for this order and destination returned null.  Filter was {2}",
                                   mDestination, mOrderID, filter.ToString());
                    }
                }
                else
                {
                    // Get a sorted list of products from the product info collection, using destination as the sorting field:
                    // select only records from destinations flagged to be included in the summary print.
                    // The destinations not flagged are destinations that will handle their own summary print generation.
                    IRowCollectionBase coll = GetProductDestinationProps();
                    string filter = "propertyname = 'IncludeInOrderSummaryPrint' AND propertyvalue = 'true'";
                    IRow[] rows = coll.GetRows(true, filter);
                    if (rows != null)
                    {
                        // With flagged destinations A and B and extra filter X this builds
                        // (fulfilleddestination = 'A' OR fulfilleddestination = 'B') AND X.
                        StringBuilder subFilter = new StringBuilder();
                        for (int i = 0; i < rows.Length; i++)
                        {
                            string destination = rows[i]["destination"] as string;
                            if (destination != null && destination.Length > 0)
                            {
                                if (subFilter.Length == 0)
                                {
                                    subFilter.Append("(");
                                }
                                else
                                {
                                    subFilter.Append(" OR ");
                                }

                                subFilter.Append(mDestinationField);
                                subFilter.Append(" = '");
                                subFilter.Append(EscapeFilterValue(destination));
                                subFilter.Append("'");
                            }
                        }
                        if (subFilter.Length > 0)
                        {
                            subFilter.Append(")");
                        }
                        string extra = "";
                        if (_makeQRCode)
                        {
                            extra = Cfg.GetString(mComponentName, "QROrderSummaryPrint-ProductFilter", "");
                        }
                        else
                        {
                            extra = Cfg.GetString(mComponentName, "OrderSummaryPrint-ProductFilter", "");
                        }
                        if (extra.Length > 0)
                        {
                            if (subFilter.Length > 0)
                            {
                                subFilter.Append(" AND ");
                            }
                            subFilter.Append(extra);
                        }
                        Log.LogDebug("SummaryPrintWorker.GetSortedProductRecordsForCurrDestination - Filter string = \"{0}\"",
                                      subFilter.ToString());

                        if (OrderIsNet2Retail)
                        {
                            results = mProducts.FindRows(subFilter.ToString(), mProductNameField);
                        }
                        else
                        {
                            results = mProducts.FindRows(subFilter.ToString(), mProductIDField);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetSortedProductRecordsForCurrDestination, called for {0}: {1}",
                           SummaryPrintType(), ex.ToString());
            }

            return results;
        }

        /// <summary>
        /// Checks the local fulfilment collection for rows at the destination, other than the
        /// summary product itself, with copies ordered and not all fulfilled. When some exist, it
        /// also returns the first non-negative media surface among them; -1 otherwise.
        /// </summary>
        private bool ThereAreProductsThatWillPrintAtThisDestination(string printDestination, 
																	string summaryPrintIdentifier,
			                                                        out int mediaSurface)
        {
            mediaSurface = -1;
            try
            {
                // The fulfilment collection is loaded once per task and shared with
                // DoDeleteLocalSummaryPrints.
                if (mLocalPrintsCollection == null)
                {
                    IRpBOOrderHelper helper = new RpBOOrderHelper();
                    mLocalPrintsCollection = helper.GetProductFulfillCollection(mBOFactory, mOrderID, mPrintFulfillerWorkerName);
                }
                if (mLocalPrintsCollection == null)
                {
                    Log.LogErr("IRPBOOrderHelper.GetProductFulfillCollection returned null for order id = {0} and worker name = \"{1}\"",
                               mOrderID, mPrintFulfillerWorkerName);
                    return false;
                }

                // E.g. fulfilledproductidentifier <> 'OrderSummary4' AND fulfilleddestination =
                // 'Lab1' AND numberofcopies > 0 AND (numberfulfilled is NULL OR numberfulfilled <
                // numberofcopies).
                StringBuilder filter = new StringBuilder();
                filter.Append(mProductIDField);
                filter.Append(" <> ");
                filter.Append("'");
                filter.Append(EscapeFilterValue(summaryPrintIdentifier));
                filter.Append("'");
                filter.Append(" AND ");
                filter.Append(mDestinationField);
                filter.Append(" = ");
                filter.Append("'");
                filter.Append(EscapeFilterValue(printDestination));
                filter.Append("'");
                filter.Append(" AND ");
                filter.Append("numberofcopies > 0");
                filter.Append(" AND ");
                filter.Append("(");
                filter.Append("numberfulfilled is NULL");
                filter.Append(" OR ");
                filter.Append("numberfulfilled < numberofcopies");
                filter.Append(")");

                IRow[] rows = null;
                if( mLocalPrintsCollection.IsGetAllRowsCollection )
                {
                    rows = mLocalPrintsCollection.FindRows( filter.ToString() );
                }
                else
                {
                    rows = mLocalPrintsCollection.GetRows( true, filter.ToString() );
                }

                if (rows == null || rows.Length == 0)
                {
                    Log.LogInfo("The ProductFulfillCollection for order id = {0} and worker name = \"{1}\" has no rows that match the filter \"{2}\"",
                                mOrderID, mPrintFulfillerWorkerName, filter.ToString());
                    return false;
                }

                Log.LogDebug("The ProductFulfillCollection for order id = {0} and worker name = \"{1}\" has {2} row(s) that match the filter \"{3}\"",
                         mOrderID, mPrintFulfillerWorkerName, rows.Length, filter.ToString());

                // Stops at the first row whose surface is known; rows without one return -1 and
                // the scan goes on.
                for (int i = 0; i < rows.Length && mediaSurface < 0; i++)
                {
                    mediaSurface = GetMediaSurface(rows[i]);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.ThereAreProductsThatWillPrintAtThisDestination(\"{0}\",\"{1}\",...): {2}",
                           printDestination, summaryPrintIdentifier, ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Finds existing products with the current summary identifier at the print destination;
        /// ProcessDestination removes them before adding new pages. Returns null when there are
        /// none or on error.
        /// </summary>
        private ArrayList GetOldSummaryPrintsToDelete()
        {
            ArrayList ret = null;
            try
            {
                // Get all the records from the product table for summary prints
                StringBuilder filter = new StringBuilder();
                filter.Append(mProductIDField);
                filter.Append(" = ");
                filter.Append("'");
                filter.Append(EscapeFilterValue(mSummaryPrintIdentifier));
                filter.Append("'");
                filter.Append(" AND ");
                filter.Append(mDestinationField);
                filter.Append(" = ");
                filter.Append("'");
                filter.Append(EscapeFilterValue(mPrintDestination));
                filter.Append("'");

                IRow[] rows = mProducts.FindRows(filter.ToString());
                if (rows != null && rows.Length > 0)
                {
                    ret = new ArrayList(rows.Length);

                    foreach (IRow v in rows)
                    {
                        ret.Add(v);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetOldSummaryPrintsToDelete(), called for {0}: {1}",
                           SummaryPrintType(), ex.ToString());

            }
            return ret;
        }

        /// <summary>
        /// Reads productid; -1 when it is null or not an int.
        /// </summary>
        private int GetRecordID(IRow productRecord)
        {
            try
            {
                Object recIDObj = productRecord["productid"];
                if (recIDObj == null || Convert.IsDBNull(recIDObj))
                {
                    Log.LogWarn("Null returned when getting record id of product record");
                }
                else
                {
                    int recID = (int)recIDObj;
                    return recID;
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when getting record id of product record: {0}", ex.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Name used to group line items. Non-N2R orders, or callers asking for the fulfilled name,
        /// get fulfilledproductidentifier, renamed when a configured modifier is attached. N2R
        /// orders get name when it differs from externalproductname, else the localized text of
        /// orderedproductidentifier. Null on any failure, which makes BuildLineItemList skip the
        /// record.
        /// </summary>
        private string GetProductIdentifier(IRow productRecord, bool needFulfilledName = false)
        {
            try
            {
                if (!OrderIsNet2Retail || needFulfilledName)
                {
                    Object identifierObj = productRecord[mProductIDField];
                    if (identifierObj == null || Convert.IsDBNull(identifierObj))
                    {
                        Log.LogWarn("Null returned when getting product identifier field \"{0}\" of product record with record id {1}",
                                    mProductIDField, GetRecordID(productRecord));
                    }
                    else
                    {
                        string identifier = identifierObj.ToString();
                        if (identifier == null || identifier.Length == 0)
                        {
                            Log.LogWarn("Null or empty string resulted from converting product identifier field \"{0}\" of product record with record id {1} to a string",
                                        mProductIDField, GetRecordID(productRecord));
                        }
                        else
                        {
                            // see if the product has a product modifier that needs to be accounted for
                            if (ProductNameModifiers.ContainsKey(identifier))
                            {
                                // see if the product has the modifier enabled
                                IRowCollection modColl = productRecord.GetChild("ModifierCollection", false) as IRowCollection;
                                if (modColl != null)
                                {
                                    // E.g. a modifier entry keyed 4x6Print with modifier item
                                    // Glossy and new name 4x6Glossy makes a 4x6Print product that
                                    // has a Glossy modifier row report 4x6Glossy.
                                    IRow[] r = modColl.GetRows(true, "ModifierItemName = '" + EscapeFilterValue(ProductNameModifiers[identifier]["ModifierItemName"]) + "'");
                                    if (r.Length != 0)
                                    {
                                        identifier = ProductNameModifiers[identifier]["NewProductName"];
                                    }
                                }
                            }
                            return identifier;
                        }
                    }
                }
                else
                {
                    // Comparing as strings means a null externalproductname throws, which is
                    // caught below and returns null.
                    if ((productRecord[mProductNameField] != null) && (((object)productRecord[mProductNameField]).ToString() != ((object)productRecord["externalproductname"]).ToString()))
                    {
                        return ((object)productRecord[mProductNameField]).ToString();
                    }
                    else
                    {
                        // The metric-or-English key of the ordered identifier is localized through
                        // MediaSupport.
                        return MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey((string)(object)productRecord["orderedproductidentifier"]));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when getting product identifier field \"{0}\" of product record with record id {1}: {2}",
                            mProductIDField, GetRecordID(productRecord), ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Copies to report for a record, 0 when none remain. With ReportOnlyUnfulfilledQuantities,
        /// 5 copies and 2 fulfilled give 3, and 5 fulfilled give 0. A null numberofcopies is logged
        /// and then the cast throws, so the result is 0.
        /// </summary>
        private int GetQuantity(IRow productRecord)
        {
            try
            {
                Object qtyObj = productRecord["numberofcopies"];
                if (qtyObj == null || Convert.IsDBNull(qtyObj))
                {
                    Log.LogWarn("Null returned when getting \"numberofcopies\" field of product record with record id {0}",
                                GetRecordID(productRecord));
                }

                if (mReportOnlyUnfulfilledQuantities)
                {
                    int qty = (int)qtyObj;
                    qtyObj = productRecord["numberfulfilled"];
                    if (qtyObj != null && !Convert.IsDBNull(qtyObj))
                    {
                        qty -= (int)qtyObj;
                    }

                    if (qty > 0)
                    {
                        return qty;
                    }
                }
                else
                {
                    int qty = (int)qtyObj;
                    if (qty > 0)
                    {
                        return qty;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exeption caught when getting \"numberofcopies\" or \"numberfulfilled\" field of product record with record id {0}: {1}",
                            GetRecordID(productRecord), ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Price text for a non-N2R line, summed from the calculator's product lines whose tag
        /// equals prodId. Normal lines add band price times the line's quantity, e.g. 0.29 x 10 =
        /// 2.90, falling back to the sole price if that sum is 0. Separate lines add band price
        /// times the record's own copies, only for lines at the record's service level. Zero gives
        /// an empty string.
        /// </summary>
        private string GetPrice(PricingCalculator _pricingCalc, string prodId, IRow prodRec, bool sepLineItem)
        {
            String s = "";

            decimal retVal = 0;
            try
            {
                string strLineItemName = null, strLineItemTag = null, upcOverride = null;
                int iQuantity = 0;
                decimal decBandPrice = 0, decSolePrice = 0, linePrice = 0;
                string identifierDummy = null;
                int iServiceLevel = 0;

                // for separate line items, we need to be sure we have only one Doc Pack for the Doc Pack thumbnail
                int iPricedServiceLevel = prodRec["servicelevel"] != null ? (int)prodRec["servicelevel"] : -1;
                int iPricedQuantity = prodRec["numberofcopies"] != null ? (int)prodRec["numberofcopies"] : -1;

                // Product and charge lines are scanned in full on each call, once per line item.
                int numLineItems = _pricingCalc.GetNumLineItemsForProducts();
                int numChargeItems = _pricingCalc.GetNumLineItemsForCharges();
                if (numLineItems > 0)
                {
                    for (int i = 0; i < numLineItems; i++)
                    {
                        _pricingCalc.GetLineItem(eLineType.ProductLineItemType, i,
                                                 out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity,
                                                 out decBandPrice, out decSolePrice, out linePrice,
                                                 out iServiceLevel, out identifierDummy);

                        // DocPack thumbnails will still be added for whichever item is matched first below
                        if (strLineItemTag == prodId && !sepLineItem)
                        {
                            // Several matching lines add up.
                            retVal += decBandPrice * iQuantity;
                            if (retVal == 0 && decSolePrice > 0)
                            {
                                retVal = decSolePrice;
                            }
                            Log.LogInfo("GetPrice: Matching product line item; product ID of {0}, quantity of {1}, price of ${2}",
                                        prodId, iQuantity.ToString(), retVal.ToString());
                        }
                        // DocPacks from 2 thumbnails above will be added separately and reflect the pack size even 
                        // if another item precedes it in _pricingCalc
                        else if (strLineItemTag == prodId && sepLineItem && iPricedServiceLevel == iServiceLevel && iPricedQuantity > 0)
                        {
                                retVal += decBandPrice * iPricedQuantity;
                                Log.LogInfo("GetPrice: Matching product line item; product ID of {0}, quantity of {1}, price of ${2}",
                                            prodId, iQuantity.ToString(), retVal.ToString());
                        }
                    }
                }

                // Support for Special Docs Charge
                // look through the charge list and grab all prices
                if (prodId.Contains("Doc") && numChargeItems > 0)
                {
                    for (int i = 0; i < numChargeItems; i++)
                    {
                        _pricingCalc.GetLineItemForCharges(i, out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity,
                                                           out decBandPrice, out decSolePrice, out linePrice);
                        // A charge counts only if this component's config has a value named after
                        // the charge tag, giving a category that CategoryToProductXRef links to
                        // this product.
                        string chargeCategoryString = Velneto.RetailPlatform.Config.Cfg.GetString(mComponentName, strLineItemTag, "");
                        if (!string.IsNullOrEmpty( chargeCategoryString ))
                        {
                            IRowCollection prodCatColl = (IRowCollection)mBOFactory.GetBO("CategoryToProductXRefCollection");
                            IRow[] prodCat = prodCatColl.GetRows( true, "CategoryName = '" + EscapeFilterValue(chargeCategoryString) + "' AND ProductIdentifier = '" + EscapeFilterValue(prodId) + "'" );
                            // A matching charge sets the result to its own price, replacing the
                            // product sum rather than adding to it.
                            if ( prodCat.Length > 0)
                            {
                                retVal = decBandPrice * iQuantity;
                            }
                        }
                    }
                }
               
                if (retVal != 0)
                {
                    // Formatted with C2 in the current culture, the same format that
                    // BuildLineItemList parses back when merging N2R prices.
                    s = String.Format("{0:C2}", retVal);
                }
            }
            catch (System.Exception ex)
            {
                Log.LogErr("Exception: {0}", ex.ToString());
            }
            return s;
        }

        /// <summary>
        /// N2R price: the record's unit price times copies plus each child charge's unit price
        /// times quantity. E.g. 0.50 x 4 plus one charge of 1.00 x 1 gives 3.00. Zero gives an
        /// empty string.
        /// </summary>
        private string GetPriceForN2R(IRow prodRec)
        {
            string s = "";

            decimal total = 0;
            object unitp = null, qtyp = null;

            unitp = prodRec["unitprice"];
            qtyp = prodRec["numberofcopies"];

            if (unitp != null && qtyp != null)
            {
                // unitprice is a decimal column and numberofcopies an int, hence the unbox to int
                // before widening.
                total = (decimal)unitp * (decimal)(int)qtyp;
            }

            IRowCollection chgColl = (IRowCollection)prodRec.GetChild("ChargeCollection");

            IRow[] chgs = chgColl.GetRows(true);

            if (chgs.Length > 0)
            {
                foreach (IRow oneChg in chgs)
                {
                    unitp = oneChg["unitprice"];
                    qtyp = oneChg["quantity"];

                    if (unitp != null && qtyp != null)
                    {
                        total += ((decimal)unitp * (decimal)(int)qtyp);
                    }
                }
            }

            if (total != 0)
            {
                s = String.Format("{0:C2}", total);
            }

            return s;
        }

        /// <summary>
        /// Returns the record's fulfilled destination, caching it in the ref argument so later
        /// calls for the same record skip the read; a null or unreadable value caches and returns
        /// an empty string.
        /// </summary>
        private string GetDestination(IRow productRecord, ref string destination)
        {
            if (destination != null)
            {
                return destination;
            }

            try
            {
                Object destObj = productRecord[mDestinationField];
                if (destObj == null || Convert.IsDBNull(destObj))
                {
                    Log.LogWarn("Null returned when getting \"{0}\" field of product record with record id {1}",
                                mDestinationField, GetRecordID(productRecord));
                }
                else
                {
                    destination = (string)destObj;
                    return destination;
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when getting \"{0}\" field of product record with record id {1}: {2}",
                            mDestinationField, GetRecordID(productRecord), ex.ToString());
            }
            destination = "";
            return destination;
        }

        /// <summary>
        /// Media surface of a record, -1 when missing, unreadable or the record is null.
        /// </summary>
        private int GetMediaSurface(IRow productRecord)
        {
            if (productRecord == null)
            {
                return -1;
            }
            try
            {
                Object oMedSurf = productRecord["MediaSurface"];
                if (oMedSurf == null || Convert.IsDBNull(oMedSurf))
                {
                    // Column not found. Return 'Unknown Value'
                    return -1;
                }

                int medSurf = (int)oMedSurf;
                return medSurf;
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when getting \"{0}\" field of product record with record id {1}: {2}",
                            "MediaSurface", GetRecordID(productRecord), ex.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Turns sorted product records into LineItem objects with quantities, prices and thumbnail
        /// record ids, and returns stale summary prints to delete and the media surface of the
        /// first record at the print destination. For the order summary, with
        /// OrderSummaryPrintCanBeOnlyProductForItsDestination off and nothing pending locally at
        /// that destination, it returns with no line items, which ProcessDestination treats as a
        /// skip. Both exits return true.
        /// </summary>
        private bool BuildLineItemList(IRow[] productRecords, out ArrayList lineItems, out ArrayList recordsToDelete,
                                       out int mediaSurface, PricingCalculator _pricingCalc)
        {
            // Initialize return parameters
            lineItems = null;
            recordsToDelete = null;
            mediaSurface = -1;

            // Get a list of old summary prints to remove
            recordsToDelete = GetOldSummaryPrintsToDelete();

            // Various legacy configuration parameters can be used to decide
            // that an order summary print should not be generated at all.
            // Since this determination is no longer possible once we start
            // removing products from the FindRows() return results
            // based on the value of the various SummaryPrintWorkers config
            // settings, we need to look for the case of any other products
            // exiting at this destination in the product list before we beging
            // removing products that are not to be summarized here.  If any are found 
            // that will print at this destination, and the configuration indicates
            // that the OrderSummaryPrint should not be the only product at its destination,
            // then we return from here and let the normal processing continue.

            // NOTE: The next several lines are terms used in 
            //       determining whether to generate an order summary print, and do
            //       not apply in the case of destination summary prints.
            bool othersAreHere = true;
            if (mDestination == null)
            {
                // We only decide whether an order summary print can be the only product at
                // its destination based on config if next line returns true.  If this value is false
                // then pass the decision to ThereAreProductsThatWillPrintAtThisDestination()
                othersAreHere = Cfg.GetBool(mComponentName, "OrderSummaryPrintCanBeOnlyProductForItsDestination", false);
                if (!othersAreHere)
                {
                    // This call also supplies the media surface from pending local products at the
                    // print destination.
                    othersAreHere = ThereAreProductsThatWillPrintAtThisDestination(mPrintDestination, mSummaryPrintIdentifier, out mediaSurface);
                }
            }
            if (!othersAreHere)
            {
                Log.LogInfo("Clearing order summary line item list for order {0}, because there are no other products that will print at destination \"{1}\" and we are configured to skip summary prints in this case",
                            mOrderID, mPrintDestination);
                return true;
            }

            // Build a list of product line items (i.e. product, quantity pairs) for the summary print
            LineItem line = null;
            // Previous record's identifier, name and unit price, used to merge adjacent
            // duplicates.
            string lastProdId = "";
            string lastProdName = "";
            decimal lastPrice = 0;

            Log.LogInfo("prodRecords.Length = {0}", productRecords.Length);

            for (int i = 0; i < productRecords.Length; i++)
            {
                string prodId = GetProductIdentifier(productRecords[i]);
                string prodName = (string)(productRecords[i]["externalproductname"]) ?? "";
                object uniObj = productRecords[i]["unitprice"];
                decimal orderPrice = 0;

                if (uniObj != null)
                {
                    orderPrice = (decimal)uniObj;
                }

                // Records without a usable identifier are skipped entirely.
                if (prodId == null || prodId.Length == 0)
                {
                    continue;
                }
                // Check whether the product is a creative, which means the alternate OSP is used
                string summProd = null;
                // A product is a creative when its identifier starts with any configured prefix;
                // N2R orders test the fulfilled identifier, others the grouping name.
                if (_printFinishingProductIdList != null && _printFinishingProductIdList.Count > 0)
                {
                    foreach (string s in _printFinishingProductIdList)
                    {
                        if (OrderIsNet2Retail)
                        {
                            string n2rOrderProdId = GetProductIdentifier(productRecords[i], true);
                            if ((n2rOrderProdId != null) && n2rOrderProdId.StartsWith(s))
                            {
                                mOrderContainsCreatives = true;
                            }
                        }
                        else
                        if (prodId.StartsWith(s))
                        {
                            // the product is a creative, mark it down to use the alt OSP
                            mOrderContainsCreatives = true;
                        }
                    }
                }

                // We should be excluding the order summary print unconditionally, not just when it is being 
                // added, as normally happens in KP2014.
                if (prodId == mSummaryPrintIdentifier && GetDestination(productRecords[i], ref summProd) == mPrintDestination)
                    continue;

                // Adjacent records with the same name merge; N2R records must also have the same
                // unit price. E.g. two adjacent 4x6 records of 10 and 5 copies give one line of
                // 15. A separate line item is not merged into, so such a record falls through and
                // starts its own line.
                if ((prodId == lastProdId && !OrderIsNet2Retail)
                        || (OrderIsNet2Retail && (prodId == lastProdId) && orderPrice == lastPrice))
                {
                    // Found another product with the same ID, add the quantity to the existing product rather than inserting
                    // a new product
                    if (line != null && !line.SeparateLineItem)
                    {
                        int newQuantity = GetQuantity(productRecords[i]);

                        line.Add(newQuantity);

                        if (OrderIsNet2Retail)
                        {
                            // For N2R orders, price is stored only at the product level
                            // I.e., charges are stored with unitprice = unitprice * quantity, so we can just add them in here

                            string nextPrice = GetPriceForN2R(productRecords[i]);
                            decimal existingTotal = 0, nextTotal = 0, newTotal = 0;

                            if (line.ProductPrice != "")
                            {
                                // The existing price text is parsed back with
                                // NumberStyles.Currency in the current culture, then the sum is
                                // reformatted.
                                existingTotal = Decimal.Parse(line.ProductPrice, System.Globalization.NumberStyles.Currency);
                            }

                            if (nextPrice != "")
                            {
                                nextTotal = Decimal.Parse(nextPrice, System.Globalization.NumberStyles.Currency);
                            }

                            newTotal = existingTotal + nextTotal;

                            if (newTotal != 0)
                            {
                                line.ProductPrice = String.Format("{0:C2}", newTotal);
                            }
                        }
                        int currPrId = (int)productRecords[i]["productID"];
                        // For a later record of a BundleSpec group, the second row of its
                        // MultiPageGroupNumber group becomes the last thumbnail; otherwise the
                        // current record does, when the line already has a first thumbnail.
                        if (line.FirstProductRecordID != 0 && ((object)productRecords[i]["factoryid"]).ToString() == "BundleSpec") // if there's a 2nd, set there later
                        {
                                IRow[] pgrpRows = mProducts.GetRows(true, "MultiPageGroupNumber = '" + ((object)productRecords[i]["MultiPageGroupNumber"]).ToString() + "'");

                                if (pgrpRows != null) // gotta have at least 2
                                {
                                    Log.LogInfo("ProcessDestination - adding second thumbnail to product with name = {0}",
                                                lastProdId);

                                    line.LastProductRecordID = (int)pgrpRows[1]["productid"];
                                }
                        } else
                        if (line.FirstProductRecordID != 0)
                        {
                           line.LastProductRecordID = currPrId;
                        }

                        // If mediaSurface has been defined already, skip this (surface should be same for whole print for now).
                        // If summary print is for whole print, skip this.
                        if (mediaSurface >= 0 || GetDestination(productRecords[i], ref summProd) != mPrintDestination)
                        {
                            continue;
                        }

                        // Don't need to check GetTextHoleInformation as productRecord[] element is guaranteed to have a valid MediaSurface
                        mediaSurface = GetMediaSurface(productRecords[i]);
                        continue;
                    }
                }

                // Prepare a new line item
                int quantity = GetQuantity(productRecords[i]);
                // Records with no remaining copies start no line item.
                if (quantity > 0)
                {
                    string destination = "";
                    // The fourth constructor argument fills the price slot; it starts empty here
                    // and is set from GetPrice or GetPriceForN2R below.
                    line = new LineItem(mBOFactory, prodId, quantity, destination, Log, _makeQRCode, OrderIsNet2Retail);

                    int currPrId = (int)productRecords[i]["productID"];
                    if (lineItems == null)
                    {
                        lineItems = new ArrayList();
                    }

                    // see if the current product is a member of a category that requires separate thumbnails, like ePhotoHolidayCards
                    if (_makeQRCode)
                    {
                        // Thumbnail rules run only in QR mode and go by the product's categories:
                        // separate categories (or N2R product codes) get a line of their own with
                        // one thumbnail, first-to-last categories show first and last images.
                        // BundleSpec products take the group's second row as first thumbnail and
                        // its last row as last when there are more than two rows.
                        IRowCollection prodCatColl = (IRowCollection)mBOFactory.GetBO("CategoryToProductXRefCollection");

                        IRow[] prodCat;

                        if (OrderIsNet2Retail)
                        {
                            prodCat = prodCatColl.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue((string)(object)productRecords[i][mProductIDField]) + "'");
                        }
                        else
                        {
                            prodCat = prodCatColl.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(line.ProductIdentifier) + "'");
                        }

                        foreach (IRow oneCat in prodCat)
                        {
                            // check the list of _separateCatIDs (and the N2R product codes) to see if the image
                            // needs to be separated
                            if (_separateCatIDs.Contains((string)(object)oneCat["CategoryName"])
                                || (OrderIsNet2Retail && productRecords[i]["externalProductName"] != null && _separatePCodeIDs.Contains((string)productRecords[i]["externalProductName"])))
                            {
                                if (((object)productRecords[i]["factoryid"]).ToString() == "BundleSpec") // if there's a 2nd, set there later
                                {
                                    IRow[] pgrpRows = mProducts.GetRows(true, "MultiPageGroupNumber = '" + ((object)productRecords[i]["MultiPageGroupNumber"]).ToString() + "'");

                                    if (pgrpRows == null)
                                    {
                                        // Without group rows this category is skipped and the next
                                        // one checked.
                                        continue;
                                    }

                                    Log.LogInfo("ProcessDestination - adding separate bundle thumbnails for category with name = {0}",
                                                (string)(object)oneCat["CategoryName"]);

                                    line.FirstProductRecordID = (int)pgrpRows[1]["productid"];
                                    if (pgrpRows.Length > 2)
                                    {
                                        line.LastProductRecordID = (int)pgrpRows[pgrpRows.Length - 1]["productid"];
                                    }
                                    line.SeparateLineItem = true;
                                } else
                                {
                                    Log.LogInfo("ProcessDestination - adding separate thumbnails for category with name = {0}",
                                                (string)(object)oneCat["CategoryName"]);

                                    line.FirstProductRecordID = currPrId;
                                    line.SeparateLineItem = true;
                                }
                                // The first matching category decides; the remaining categories
                                // are ignored.
                                break;
                            }

                            // check the list of _firstToLastCatIDs to see if the first and last images
                            // are shown
                            if (_firstToLastCatIDs.Contains((string)(object)oneCat["CategoryName"]))
                            {
                                if (((object)productRecords[i]["factoryid"]).ToString() == "BundleSpec") // if there's a 2nd, set there later
                                {
                                    IRow[] pgrpRows = mProducts.GetRows(true, "MultiPageGroupNumber = '" + ((object)productRecords[i]["MultiPageGroupNumber"]).ToString() + "'");

                                    if (pgrpRows == null)
                                    {
                                        continue;
                                    }

                                    Log.LogInfo("ProcessDestination - adding first to last bundle product thumbnail for category with name = {0}",
                                                (string)(object)oneCat["CategoryName"]);

                                    line.FirstProductRecordID = (int)pgrpRows[1]["productid"];
                                    if (pgrpRows.Length > 2)
                                    {
                                        line.LastProductRecordID = (int)pgrpRows[pgrpRows.Length - 1]["productid"];
                                    }
                                } else
                                {
                                    Log.LogInfo("ProcessDestination - adding first to last product thumbnail for category with name = {0}",
                                                (string)(object)oneCat["CategoryName"]);

                                    line.FirstProductRecordID = currPrId;
                                }
                                break;
                            }
                        }
                        // see if product is of type N2R Payment
                        if (OrderIsNet2Retail && productRecords[i]["externalProductName"] != null && _separatePCodeIDs.Contains((string)productRecords[i]["externalProductName"]))
                        {
                            // N2R products in the separate product codes list get a separate line
                            // even without a matching category; BundleSpec groups again take their
                            // thumbnails from the group rows.
                            if (((object)productRecords[i]["factoryid"]).ToString() == "BundleSpec") // if there's a 2nd, set there later
                            {
                                IRow[] pgrpRows = mProducts.GetRows(true, "MultiPageGroupNumber = '" + ((object)productRecords[i]["MultiPageGroupNumber"]).ToString() + "'");

                                if (pgrpRows != null) // gotta have at least 2
                                {
                                    Log.LogInfo("ProcessDestination - adding separate bundle thumbnails for product with name = {0}",
                                                (string)(object)productRecords[i]["externalProductName"]);

                                    line.FirstProductRecordID = (int)pgrpRows[1]["productid"];
                                    if (pgrpRows.Length > 2)
                                    {
                                        line.LastProductRecordID = (int)pgrpRows[pgrpRows.Length - 1]["productid"];
                                    }
                                    line.SeparateLineItem = true;
                                }
                            } else
                            {
                                Log.LogInfo("ProcessDestination - adding separate thumbnails for product with name = {0}",
                                            (string)(object)productRecords[i]["externalProductName"]);

                                line.FirstProductRecordID = currPrId;
                                line.SeparateLineItem = true;
                            }
                        }
                    }
                    // Identical first and last ids collapse to a single thumbnail, since 0 means
                    // no second image.
                    if (line.FirstProductRecordID == line.LastProductRecordID && line.LastProductRecordID != 0)
                    {
                        line.LastProductRecordID = 0;
                    }
                    // do this check after we check for a separate thumbnail, the result of the previous check might change the price check.
                    if (!OrderIsNet2Retail)
                    {
                        // Non-N2R prices come from the pricing calculator, and separate lines use
                        // the record's own copies.
                        line.ProductPrice = GetPrice(_pricingCalc, prodId, productRecords[i], line.SeparateLineItem);
                    }
                    else
                    {
                        line.ProductPrice = GetPriceForN2R(productRecords[i]);
                    }

                    // See if we already have a line item for this product => if so, add to it
                    bool found = false;
                    // Non-separate lines also merge with any earlier line of the same localized
                    // name, even when not adjacent; the earlier line's price is kept and the new
                    // record's price is not added.
                    if (!line.SeparateLineItem)
                    {
                        string ln = line.ProductName;
                        if (ln != null)
                        {
                            foreach (LineItem li in lineItems)
                            {
                                string ln2 = li.ProductName;
                                if (ln2 != null && ln2 == ln)
                                {
                                    found = true;
                                    line = li;
                                    line.Add(quantity);
                                    break;
                                }
                            }
                        }
                    }
                    if (!found)
                    {
                        lineItems.Add(line);
                    }
                    // Remembered after every record that produced or joined a line, so the next
                    // adjacent duplicate merges into the line now held in line.
                    lastProdId = prodId;
                    lastProdName = prodName;
                    lastPrice = orderPrice;
                    // If mediaSurface has been defined already, skip this (surface should be same for whole print for now).
                    // If summary print is for whole print, skip this.
                    if (mediaSurface >= 0 || GetDestination(productRecords[i], ref summProd) != mPrintDestination)
                    {
                        continue;
                    }

                    // Don't need to check GetTextHoleInformation as productRecord[] element is guaranteed to have a valid MediaSurface
                    mediaSurface = GetMediaSurface(productRecords[i]);
                }
            }

            if (lineItems != null)
            {
                // Walks backwards so RemoveAt does not shift unvisited entries; lines with a
                // quantity below 1 are dropped.
                for (int i = lineItems.Count - 1; i >= 0; i--)
                {
                    line = lineItems[i] as LineItem;
                    if (line == null || line.Quantity < 1)
                    {
                        lineItems.RemoveAt(i);
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Deletes a stale summary print row, logging instead of throwing on failure.
        /// </summary>
        private void RemoveProduct(IRow prod)
        {
            try
            {
                mProducts.DeleteRow(prod);
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when deleting old summary print product for {0}: {1}",
                            SummaryPrintType(), ex.ToString());
            }
        }

        /// <summary>
        /// Maps a product identifier to its BO factory id through ProductInfo; exactly one row with
        /// a non-empty bofactoryid is required, otherwise null is returned.
        /// </summary>
        private string GetFactoryID(string productIdentifier)
        {
            string factID = null;
            IRowCollectionBase prodInfoColl = null;
            try
            {
                prodInfoColl = (IRowCollectionBase)mBOFactory.GetBO("ProductInfoCollection", true);
                IRow[] rows = prodInfoColl.GetRows(true, "productidentifier = '" + EscapeFilterValue(productIdentifier) + "'");
                if (rows == null || rows.Length == 0)
                {
                    Log.LogErr("Could not find ProductInfo entry for summary print product with productidentifier = \"{0}\"",
                               productIdentifier);
                }
                else if (rows.Length > 1)
                {
                    Log.LogErr("more than one record in ProductInfo collection with productidentifier = \"{0}\"",
                               productIdentifier);
                }
                else
                {
                    object boIDObj = rows[0]["bofactoryid"];
                    if (boIDObj == null || Convert.IsDBNull(boIDObj))
                    {
                        Log.LogErr("Could not find bofactoryid in product info record for product with identifier = \"{0}\"",
                                   productIdentifier);
                    }
                    else
                    {
                        factID = (string)boIDObj;
                        if (factID == null || factID.Length == 0)
                        {
                            Log.LogErr("Got null or empty string when retrieving bofactoryid in product info record for product with identifier = \"{0}\"",
                                       productIdentifier);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetFactoryID(\"{0}\"): {1}",
                           productIdentifier, ex.ToString());
            }
            finally
            {
                if (prodInfoColl != null)
                {
                    prodInfoColl.Dispose();
                }
            }
            return factID;
        }

        /// <summary>
        /// Adds a summary print product row at the destination with one copy, zero revenue and
        /// not-started status, marked as system ordered by this component. The spec file is set per
        /// known summary identifier; portrait and QR types get a per-order copy of a template. On
        /// an exception the partial row is deleted and null returned.
        /// </summary>
        private IRow AddProduct(string productId, string destination, int mediaSurface)
        {
            IRow prod = null;
            try
            {
                // Without a factory id the product cannot be created, so null is returned before
                // any row is added.
                string factoryID = GetFactoryID(productId);
                if (factoryID == null || factoryID.Length == 0)
                {
                    return null;
                }
                // The service level comes from the destination's SummaryPrintServiceLevel property
                // and is set only when found.
                object serviceLevel = GetServiceLevel(destination);

                // Add the product
                prod = mProducts.AddRow(factoryID);
                prod["numberofcopies"] = 1;
                prod["orderedproductidentifier"] = productId;
                prod[mProductIDField] = productId;
                prod["systemordered"] = true;
                prod["originaldestination"] = destination;
                prod[mDestinationField] = destination;
                prod["creatorid"] = mComponentName;
                prod["revenue"] = 0;
                prod["priceoverride"] = 0;
                prod["numberfulfilled"] = 0;
                prod["madeover"] = false;
                prod["completionstatus"] = CompletionStatus.NotStarted;

                // the proper order summary print OSP
                switch (productId)
                {
                case "OrderSummary4":
                    string path4 = System.IO.Path.Combine( _contentPath, "OrderSummary4x6.xml" );
                    prod["specfilename"] = path4;
                    break;
                case "OrderSummary5":
                    string path5 = System.IO.Path.Combine( _contentPath, "OrderSummary5x7.xml" );
                    prod["specfilename"] = path5;
                    break;
                case "DPSOrderSummary4":
                    string path6 = System.IO.Path.Combine( _contentPath, "DPSOrderSummary4x6.xml" );
                    prod["specfilename"] = path6;
                    break;
                case "DPSOrderSummary5":
                    string path7 = System.IO.Path.Combine( _contentPath, "DPSOrderSummary5x7.xml" );
                    prod["specfilename"] = path7;
                    break;
                case "OrderSummaryPortrait4":
                    // Order id and index are joined with no separator: order 123 with index 0
                    // gives OrderSummaryPortrait4x6_1230.xml.
                    string path8 = System.IO.Path.Combine( _contentPath, "OrderSummaryPortrait4x6_" + mOrderID.ToString() + summaryPrintIndex.ToString() + ".xml" );
                    prod["specfilename"] = path8;

                    // LE-56: need to check for creatives, when found use the alt OSP
                    if (mOrderContainsCreatives)
                    {
                        // CreateSpecFile points this copy at qrcode<orderid>.bmp; the -Alt
                        // template is used when the order has creatives.
                        CreateSpecFile("OrderSummary4x6Portrait-Alt.xml", (string)prod["specfilename"], false);
                    }
                    else
                    {
                        CreateSpecFile("OrderSummary4x6Portrait.xml", (string)prod["specfilename"], false);
                    }

                    // The index advances only for portrait sheets, keeping their spec files
                    // distinct when several pages are added.
                    summaryPrintIndex++;
                    break;
                case "OrderSummaryPortrait5":
                    string path9 = System.IO.Path.Combine( _contentPath, "OrderSummaryPortrait5x7_" + mOrderID.ToString() + summaryPrintIndex.ToString() + ".xml" );
                    prod["specfilename"] = path9;

                    // LE-56: need to check for creatives, when found use the alt OSP
                    if (mOrderContainsCreatives)
                    {
                        CreateSpecFile("OrderSummary5x7Portrait-Alt.xml", (string)prod["specfilename"], false);
                    }
                    else
                    {
                        CreateSpecFile("OrderSummary5x7Portrait.xml", (string)prod["specfilename"], false);
                    }

                    summaryPrintIndex++;
                    break;
                case "OrderSummaryPortraitQR4":
                    // QR sheet spec names use only the order id, and CreateSpecFile points them at
                    // qrcode2<orderid>.bmp.
                    string path10 = System.IO.Path.Combine( _contentPath, "OrderSummaryPortraitQR4x6_" + mOrderID.ToString() + ".xml" );
                    prod["specfilename"] = path10;

                    // LE-56: need to check for creatives, when found use the alt OSP
                    if (mOrderContainsCreatives)
                    {
                        CreateSpecFile("OrderSummary4x6Portrait2nd-Alt.xml", (string)prod["specfilename"], true);
                    }
                    else
                    {
                        CreateSpecFile("OrderSummary4x6Portrait2nd.xml", (string)prod["specfilename"], true);
                    }

                    break;
                case "OrderSummaryPortraitQR5":
                    string path11 = System.IO.Path.Combine( _contentPath, "OrderSummaryPortraitQR5x7_" + mOrderID.ToString() + ".xml" );
                    prod["specfilename"] = path11;

                    // LE-56: need to check for creatives, when found use the alt OSP
                    if (mOrderContainsCreatives)
                    {
                        CreateSpecFile("OrderSummary5x7Portrait2nd-Alt.xml", (string)prod["specfilename"], true);
                    }
                    else
                    {
                        CreateSpecFile("OrderSummary5x7Portrait2nd.xml", (string)prod["specfilename"], true);
                    }

                    break;
                // An unknown identifier keeps the row but leaves specfilename unset.
                default:
                    Log.LogErr("You're adding an order summary product that we do not currently support. Not good.");
                    break;
                }

                if (OrderIsNet2Retail)
                {
                    // N2R summary prints are kept off the invoice.
                    prod["omitfrominvoice"] = true;
                }

                if (serviceLevel != null)
                {
                    prod["servicelevel"] = serviceLevel;
                }

                if (mediaSurface >= 0)
                {
                    prod["MediaSurface"] = mediaSurface;
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when adding product of type \"{0}\" to order with id {1}: {2}",
                            productId, mOrderID, ex.ToString());
                if (prod != null)
                {
                    try
                    {
                        mProducts.DeleteRow(prod);
                    }
                    catch { }
                    prod = null;
                }
                return null;
            }
            return prod;
        }

        /// <summary>
        /// Adds the summary print product for one page and prepares the images its spec file
        /// references. In QR mode the QR bitmap is rebuilt per page, or only on the last page when
        /// the summary print count is embedded; on the last page of a two-sheet layout the QR sheet
        /// product replaces the regular page. Without QR a placeholder image is written. The
        /// customer id becomes a back print line when available.
        /// </summary>
        private IRow AddSummaryPrint(int mediaSurface, PricingCalculator _pricingCalc, ShoppingCartOrderAccessor _OrderAccessor, bool isLastPage, IRow[] productRecords)
        {
            IRow sump = null;

            //output the QR code image
            if (_makeQRCode)
            {
                // When summary prints are not counted in the barcode, the data can be built before
                // this page is added.
                if (!IncludeOrderSummaryPrintInQRCode)
                {
                    string qrData = createBarcodeData(_pricingCalc, _OrderAccessor, productRecords, null);
                    CreateQRCode(qrData);
                }

                if (_secondSheet)
                {
                    if( isLastPage )
                    {
                        if (mOrderContainsCreatives)
                        {
                            // The retailer image is copied under a second name for the QR sheet;
                            // an existing copy is deleted first because File.Copy without
                            // overwrite fails when the target exists, and the source's read-only
                            // flag is cleared.
                            FileInfo seeBackground = new FileInfo(_contentPath + "\\RetailerImage-Alt.png");
                            seeBackground.IsReadOnly = false;

                            // Logo background has to be copied over
                            if (File.Exists(_contentPath + "\\RetailerImage2-Alt.png"))
                            {
                                File.Delete(_contentPath + "\\RetailerImage2-Alt.png");
                            }

                            // because we had to resort to using the log image don't forget to copy it to the 2nd sheet
                            File.Copy(_contentPath + "\\RetailerImage-Alt.png", _contentPath + "\\RetailerImage2-Alt.png");
                        }
                        else
                        {
                            FileInfo seeBackground = new FileInfo(_contentPath + "\\RetailerImage.png");
                            seeBackground.IsReadOnly = false;

                            // Logo background has to be copied over
                            if (File.Exists(_contentPath + "\\RetailerImage2.png"))
                            {
                                File.Delete(_contentPath + "\\RetailerImage2.png");
                            }

                            // because we had to resort to using the log image don't forget to copy it to the 2nd sheet
                            File.Copy(_contentPath + "\\RetailerImage.png", _contentPath + "\\RetailerImage2.png");
                        }

                        if (mPrintDestination == "5x7ThermalLP")
                        {
                            mSummaryQRPrintIdentifier = "OrderSummaryPortraitQR5";
                        }
                        else
                        {
                            mSummaryQRPrintIdentifier = "OrderSummaryPortraitQR4";       // ticket #1114080 - new types created for qr code printing
                        }
                        // This product takes the place of the regular page for the last sheet, so
                        // the AddProduct call below is skipped.
                        sump = AddProduct(mSummaryQRPrintIdentifier, mPrintDestination, mediaSurface);
                        _summaryPrints.Add( sump );
                    }
                }
            }
            else
            {
                // Without QR printing only the placeholder image is written.
                createTransparentImage();
            }

            // Attempt to add the summary print product
            if (sump == null)
            {
                // Regular pages, and every page when QR is off, are added here.
                sump = AddProduct(mSummaryPrintIdentifier, mPrintDestination, mediaSurface);
                _summaryPrints.Add( sump );
            }

            // Embed the summary prints in the QR code on the last page
            if(_makeQRCode && IncludeOrderSummaryPrintInQRCode && isLastPage)
            { 
                // Built after this page was appended to _summaryPrints, so the barcode counts
                // every summary sheet including the last.
                string qrData = createBarcodeData(_pricingCalc, _OrderAccessor, productRecords, _summaryPrints);
                // Start create QR Code Image
                CreateQRCode(qrData);
            }

            // If summary print added, fill in some fields that are not available as text holes:
            //		* any 'back print line' on the order (whether it is an order summary print or
            //        a destination summary print)
            try
            {
                // Destination prints always get the back print line; order prints only when
                // AddBackprintStringToOrderSummaryPrints (default true) is set.
                if (mDestination != null || Cfg.GetBool(mComponentName, "AddBackprintStringToOrderSummaryPrints", true))
                {
                    object customerIDObj = null;
                    IRow custInfo = (IRow)mOrder.GetChild("Customer", false);
                    if (custInfo != null)
                    {
                        customerIDObj = custInfo["customerid"];
                    }
                    // The order's own customerid is the fallback when the customer child has none.
                    if (customerIDObj == null || Convert.IsDBNull(customerIDObj))
                    {
                        customerIDObj = mOrder["customerid"];
                    }

                    if (customerIDObj != null && !Convert.IsDBNull(customerIDObj))
                    {
                        IRowCollection backPrCol = (IRowCollection)sump.GetChild("BackPrintLineCollection");
                        IRow bpl = backPrCol.AddRow();
                        bpl["Line"] = (string)customerIDObj;
                        bpl.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("Exception caught when adding backprint text to product of type \"{0}\" to order with id {1}: {2}",
                            mSummaryPrintIdentifier, mOrderID, ex.ToString());
            }

            return sump;
        }

        /// <summary>
        /// Builds the product descriptor for one thermal receipt page from the configured thermal
        /// receipt destination, its identifier and its ThermalReceiptServiceLevel.
        /// </summary>
        private ProductInfo AddThermalReceipt()
        {
            string printDestination = GetThermalReceiptPrintDestination();
            string productIdentifier = GetThermalReceiptPrintIdentifier(printDestination);
            ProductInfo stp = new ProductInfo();
            stp.ProductTag = productIdentifier;
            stp.ProductDestinationTag = printDestination;
            stp.NumberOfCopies = 1;
            stp.SetAttribute( "ServiceLevel", GetServiceLevel(printDestination, "ThermalReceiptServiceLevel"));
            stp.SetAttribute("creatorid", mComponentName);
            return stp;
        }

        /// <summary>
        /// Returns the product's text line collection, or null after logging.
        /// </summary>
        private INameValueCollection GetTextLineCollection(IRow product)
        {
            INameValueCollection ret = null;
            try
            {
                // Get the text line collection
                ret = (INameValueCollection)product.GetChild("TextLineCollection", true);
                if (ret == null)
                {
                    Log.LogErr("Null returned when getting text line collection from product of type \"{0}\" for destination \"{1}\" in order with order ID {2}",
                               mSummaryPrintIdentifier, mPrintDestination, mOrderID);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when getting text line collection from product of type \"{0}\" for destination \"{1}\" in order with order ID {2}: {3}",
                            mSummaryPrintIdentifier, mPrintDestination, mOrderID, ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Writes the three line item holes for one position, e.g. position 2 fills ProductId2,
        /// Quantity2 and ProductPrice2.
        /// </summary>
        private bool SetLineItemText(INameValueCollection textLineCollection, int onPageIndex, LineItem item)
        {
            try
            {
                textLineCollection.AddValue("ProductId" + onPageIndex.ToString(), item.ProductName);
                textLineCollection.AddValue("Quantity" + onPageIndex.ToString(), item.Quantity);
                textLineCollection.AddValue("ProductPrice" + onPageIndex.ToString(), item.ProductPrice);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when adding text to summary print page for product/quantity line item " 
                         + " (#{0} on page) -- for summary print product \"{1}\", destination \"{2}\", and order ID {3}: {4}",
                           onPageIndex, mSummaryPrintIdentifier, mPrintDestination, mOrderID, ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves a text hole for the given page and writes it under the hole's name; either step
        /// failing is logged and returns false.
        /// </summary>
        private bool SetTextHoleText(INameValueCollection textLineCollection, TextHole textHole, 
									 int pageNum, int pageCount)
        {
            // Attempt to get the value to set into the text hole
            string valueAsString = "";
            try
            {
                valueAsString = textHole.GetValue(pageNum, pageCount, Log);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when formatting text hole value for text hole named  \"{0}\" -- for summary print product \"{1}\", destination \"{2}\", and order ID {3}: {4}",
                            textHole.Name, mSummaryPrintIdentifier, mPrintDestination, mOrderID, ex.ToString());

                return false;
            }

            // Attempt to set the value into the text hole
            try
            {
                textLineCollection.AddValue(textHole.Name, valueAsString);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught when adding text to summary print page for text hole \"{0}\" (value = \"{1}\") -- for summary print product \"{2}\", destination \"{3}\", and order ID {4}: {5}",
                            textHole.Name, valueAsString, mSummaryPrintIdentifier, mPrintDestination, mOrderID, ex.ToString());

                return false;
            }
            return true;
        }

        /// <summary>
        /// Describes the summary print currently being processed, for logging.
        /// </summary>
        /// <returns></returns>
        private string SummaryPrintType()
        {
            if (mDestination == null)
            {
                return "Order Summary Print for order " + mOrderID;
            }
            else
            {
                return "Destination Summary Print for destination \"" + mDestination + "\" of order " + mOrderID;
            }
        }

        /// <summary>
        /// LanguageValueName holds a config path Key\Value under which the language is stored; that
        /// value, if non-empty, becomes MediaSupport's current language. A path with no backslash,
        /// or one ending in a backslash, is rejected.
        /// </summary>
        private void SetCurrentLanguage()
        {
            try
            {
                string langLocation = Cfg.GetString(mComponentName, "LanguageValueName", null);			// Get location

                if (langLocation != null && langLocation.Length > 0)
                {
                    int pos = langLocation.LastIndexOf(@"\");

                    if (pos >= 0 && pos < langLocation.Length - 1)
                    {
                        string keyPart = langLocation.Substring(0, pos);
                        string valuePart = langLocation.Substring(pos + 1);

                        string lang = Cfg.GetString(keyPart, valuePart, null);					// Get language to use

                        if (lang != null && lang.Length > 0)
                        {
                            Log.LogInfo("Setting current language to: \"{0}\"", lang);
                            MediaSupport.Instance.CurrentLanguage = lang;							// Set the language
                        }
                        else
                        {
                            Log.LogWarn("Config value \"{0}\" is null or empty -- language to use for localization will not be set",
                                        langLocation);
                        }
                    }
                    else
                    {
                        Log.LogWarn("Could not parse value of SummaryPrintWorker\\LanguageValueName, \"{0}\", into a key-part and a value-part -- language to use for localization will not be set",
                                    langLocation);
                    }
                }
                else
                {
                    Log.LogWarn("Config value SummaryPrintWorker\\LanguageValueName is not set -- language to use for localization will not be set");
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn("EXCEPTION caught in SummaryPrintWorker.SetCurrentLanguage: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Service level for a summary print at a destination.
        /// </summary>
        private object GetServiceLevel(string destination)
        {
            return GetServiceLevel(destination, "SummaryPrintServiceLevel");
        }

        /// <summary>
        /// Reads an integer property for the destination from ProductDestinationProperty; the first
        /// row wins when several match. Returns a boxed int, or null when the destination is null,
        /// the row or value is missing, or the value is not an integer.
        /// </summary>
        private object GetServiceLevel(string destination, string propertyName)
        {
            if (destination == null)
            {
                Log.LogErr("null destination passed to RpSummaryPrintWorker.GetServiceLevel");
                return null;
            }

            IRowCollectionBase coll = null;
            try
            {
                // A separate collection is fetched and disposed here, independent of the one
                // cached for the task.
                coll = (IRowCollectionBase)mBOFactory.GetBO("ProductDestinationPropertyCollection", true);
                string filter = "destination = '" + EscapeFilterValue(destination) + "' AND propertyname = '" + propertyName + "'";
                IRow[] rows = coll.GetRows(true, filter);
                if (rows == null || rows.Length == 0)
                {
                    Log.LogWarn("Could not find ProductDestinationProperty entry with {0}", filter);
                    return null;
                }
                if (rows.Length > 1)
                {
                    Log.LogWarn("More than one ProductDestinationProperty entry with {0}", filter);
                }

                object pobj = rows[0]["PropertyValue"];
                if (pobj == null || Convert.IsDBNull(pobj))
                {
                    Log.LogWarn("Null PropertyValue for ProductDestinationProperty entry with {0}", filter);
                    return null;
                }
                else
                {
                    try
                    {
                        int serInt = Int32.Parse(pobj.ToString());
                        Log.LogInfo("Service level for summary print at destination \"{0}\" is {1}", destination, serInt);
                        return serInt;
                    }
                    catch (Exception ex)
                    {
                        Log.LogWarn("Could not parse PropertyValue \"{0}\" for ProductDestinationProperty entry with {1} (value should parse to an integer): {2}",
                                    pobj.ToString(), filter, ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in SummaryPrintWorker.GetServiceLevel(\"{0}\"): {1}",
                           destination, ex.ToString());
            }
            finally
            {
                if (coll != null)
                {
                    coll.Dispose();
                    coll = null;
                }
            }
            return null;
        }
        #endregion Helper functions

        #region Private Members
        /// <summary>
        /// Enables and fetches the receipt exporter device on first use; if the device is missing
        /// or of another type the field stays null and the next access tries again.
        /// </summary>
        private ReceiptPrintExporterDevice MyReceiptPrinterDevice
        {
            get
            {
                if (mReceiptPrinterDevice == null)
                {
                    // The device is enabled by name before it is fetched.
                    DeviceManager.Instance2.EnableDevice("RECEIPTPRINTEXPORTERDEVICE");
                    Velneto.RetailPlatform.Device.IDevice dev = DeviceManager.Instance2.GetDevice("RECEIPTPRINTEXPORTERDEVICE");
                    if (dev == null)
                    {
                        Log.LogErr("MyReceiptPrinterDevice: Could not get RECEIPTPRINTEXPORTERDEVICE");
                    }
                    else
                    {
                        ReceiptPrintExporterDevice devCast = dev as ReceiptPrintExporterDevice;
                        if (devCast == null)
                        {
                            Log.LogErr("MyReceiptPrinterDevice: Got a RECEIPTPRINTEXPORTERDEVICE, but it can't cast to ReceiptPrintExporterDevice");
                        }
                        else
                        {
                            mReceiptPrinterDevice = devCast;
                        }
                    }
                }
                return mReceiptPrinterDevice;
            }
        }
        /// <summary>
        /// Created once; the language is copied from MediaSupport at that moment only, so later
        /// SetCurrentLanguage calls do not change it.
        /// </summary>
        private IReceiptPrinter MyReceiptPrinter
        {
            get
            {
                if (mReceiptPrinter == null)
                {
                    mReceiptPrinter = new ReceiptPrinter();
                    mReceiptPrinter.Language = MediaSupport.Instance.CurrentLanguage;
                    mReceiptPrinter.ReceiptPrinterDevice = MyReceiptPrinterDevice;
                }
                return mReceiptPrinter;
            }
        }
        #endregion
        #region Helper functions copied or extracted from a product editor
        /// <summary>
        /// Graphics for drawing on the image with smoothing off; the TextLineNode only reaches the
        /// text rendering hook.
        /// </summary>
        protected Graphics GetGraphics(Image img, TextLineNode line)
        {
            // Get the graphics editor and set away defaults
            Graphics g = Graphics.FromImage(img);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            SetGraphicsTextRendering(g, line);
            return g;
        }
        /// <summary>
        /// Overridable; the default renders text one bit per pixel with grid fitting.
        /// </summary>
        protected virtual void SetGraphicsTextRendering(Graphics g, TextLineNode line)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
        }
        #endregion

        #region Barcode support
        /// <summary>
        /// Barcode counters available to ReplaceTokens: the total number of barcodes and the
        /// 1-based current one.
        /// </summary>
        private struct MiscInfo
        {
            public int totalbcs;
            public int currentbc;
        }

        /// <summary>
        /// Given a format string possibly containing a repeating portion enclosed by
        /// {items} and {/items}, return separate header and per-item format strings.
        /// I.e., "2501{totalitems}{items}...{/items}" would yield header "2501{totalitems}"
        /// and perItem "...".
        /// </summary>
        void ParseFormatString(string format, out string header, out string perItem)
        {
            int i1 = format.IndexOf(@"{items}", 0);
            // Without {items} the whole string is the header and perItem is empty.
            header = (i1 <0) ? format : format.Substring(0,i1);
            perItem = "";
            if (i1 >= 0) {
                int iStart = @"{items}".Length;
                int i2 = format.IndexOf(@"{/items}");
                // A missing {/items} makes the rest of the string the per-item part.
                if (i2 < 0) i2 = format.Length;
                perItem = format.Substring(i1+iStart,i2-(i1+iStart));
            }
        }

        /// <summary>
        /// Converts a non-negative int to base 62 using lexicon, most significant digit first. It
        /// finds the largest power of 62 not above val, emits digits down to the units, and pads
        /// zeros for powers left over. E.g. 125 gives 21 (2 x 62 + 1), 62 gives 10, and 0 gives 0.
        /// </summary>
        string ToBase62(int val) {
            StringBuilder sb = new StringBuilder();
            int i = 1;
            int iNext = 0;
            // Finds the highest power of 62 not above val.
            while ((iNext = i * 62) <= val) {
                i = iNext;
            }
            while (val > 0) {
                int digit = val / i;
                sb.Append(lexicon[digit]);
                val = val - digit*i;
                i = i / 62;
            }
            // Emits a 0 for each remaining lower power once val reaches zero, e.g. the units digit
            // of 62.
            while (i > 0) {
                sb.Append('0');
                i = i / 62;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Seven-character order id: the last four digits, left-padded with zeros when shorter,
        /// framed by spaces for slot 0 or the host slot, otherwise prefixed with the right-aligned
        /// slot number and a dash. E.g. 1234567 gives ' 4567  ' locally and ' 3-4567' from slot 3.
        /// </summary>
        public static string AbbreviateOrderId(int orderId) {
            string abbrOrd = string.Empty;
            string boWs;
            uint slot;
            try {
                // Slot and workstation are taken from the order id; only the slot is used below.
                MultiheadHelper.GetSlotInfoFromBoId(orderId, out slot, out boWs);
            } catch {
                MultiheadHelper.GetSlotInfoFromBoId(orderId, out slot, out boWs);
            }
            
            string orderIdNumOnly = "";
            string orderIdAsStr = orderId.ToString();
            if (orderIdAsStr.Length < 4) {
                orderIdNumOnly = orderIdAsStr.PadLeft(4, '0');
            } else {
                orderIdNumOnly = orderIdAsStr.Substring(orderIdAsStr.Length - 4);
            }

            if (slot == 0 || Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.HostSlot == slot) {
                abbrOrd = string.Format(" {0}  ", orderIdNumOnly);  // width 7
            } else {
                string slotStr = slot.ToString().PadLeft(2, ' ');
                abbrOrd = string.Format("{0}-{1}", slotStr, orderIdNumOnly);  // width 7
            }
            return abbrOrd;
        }
        
        
        /// <summary>
        /// Expands {name,spec} tokens in a lower-cased copy of the format. Each token becomes a
        /// one-argument format item by replacing the name with 0 and cutting at its closing brace,
        /// then is formatted through MaxLengthFormatter. E.g. {qty:d4} becomes {0:d4}, giving 0003
        /// for quantity 3, and the index advances 1 + 3 + 6 - 2 = 8, the token's length. Other text
        /// is copied; an unclosed brace stops the expansion.
        /// </summary>
        string ReplaceTokens(string format, PricingLineItem item, MiscInfo misc) {
            // Lower-casing makes token names case-insensitive and also applies to literal text and
            // specs; D10 becomes d10, which formats integers the same way.
            string l = format.ToLower();
            StringBuilder sb = new StringBuilder();
            IFormatProvider fp = new MaxLengthFormatter();
            for (int i = 0; i < l.Length;) {
                if (l[i] == '{') {
                    string token = l.Substring(i);
                    string name = null;
                    string spec = null;
                    // The name ends at the first comma, colon or closing brace after the opening
                    // brace.
                    int comma = token.IndexOfAny( new char[] { ',', ':', '}' } );
                    if (comma > 0) {
                        name = token.Substring(1,comma-1);
                        // Replace acts on the whole remaining text, but only the part up to the
                        // first closing brace is kept.
                        spec = token.Replace(name,"0");
                        int closing = spec.IndexOf('}');
                        if (closing > 0) {
                            spec = spec.Substring(0, closing + 1);
                        } else {
                            Log.LogErr("ReplaceTokens: can't find closing brace in {0}", spec);
                            break;
                        }
                        Log.LogDebug("ReplaceTokens: token={0} spec={1}", name, spec);
                    } else {
                        Log.LogErr("ReplaceTokens: opening brace with no closing brace starting at {0}, format string: {1}", i, l);
                        break;
                    }
                    // amt is the amount in cents (12.34 becomes 1234), orderidlast4 the order id
                    // modulo 10000, qty62 and sku62 are base 62, sat62 the lexicon character for
                    // the order's slot, and fnc1 the character 0x1D.
                    if (name == "abbrorderid")       { sb.AppendFormat(fp, spec, AbbreviateOrderId(mOrderID)); }
                    else if (name == "amt")          { sb.AppendFormat(fp, spec, (int)(item.amount * 100)); }
                    else if (name == "currentbc")    { sb.AppendFormat(fp, spec, misc.currentbc); }
                    else if (name == "fnc1")         { sb.Append('\x1D'); }
                    else if (name == "orderid")      { sb.AppendFormat(fp, spec, mOrderID); }
                    else if (name == "orderidlast4") { sb.AppendFormat(fp, spec, mOrderID % 10000); }
                    else if (name == "qty")          { sb.AppendFormat(fp, spec, item.quantity); }
                    else if (name == "qty62")        { sb.AppendFormat(fp, spec, ToBase62(item.quantity)); }
                    else if (name == "sat62")        { uint slot; string boIdWkstn; MultiheadHelper.GetSlotInfoFromBoId(mOrderID, out slot, out boIdWkstn); sb.AppendFormat(fp, spec, lexicon[(int)slot]); }
                    else if (name == "sku")          { sb.AppendFormat(fp, spec, item.sku); }
                    else if (name == "sku62")        { int i62 = Int32.MaxValue; if (!Int32.TryParse(item.sku, out i62)) { Log.LogErr("ReplaceTokens: sku too large for int32: {0}", item.sku); } sb.AppendFormat(fp, spec, ToBase62(i62)); }
                    else if (name == "totalbcs")     { sb.AppendFormat(fp, spec, misc.totalbcs); }
                    else if (name == "createdate")   {
                        string dt = "";
                        try {
                            // A missing or unparsable created value yields an empty date.
                            dt = DateTime.Parse(mOrder["created"].ToString()).ToString("MMddyyyy HHmm");
                        } catch { dt = ""; }
                        sb.AppendFormat(fp, spec, dt);
                    }
                    else                             { Log.LogWarn("ReplaceTokens: unknown token {0}", name); }
                    
                    Log.LogDebug("ReplaceTokens: result now {0}", sb.ToString());
                    i += 1 + name.Length + spec.Length - 2; // skip over the replaced part
                } else { // just append and move on
                    sb.Append(l[i++]);
                }
            }
            Log.LogDebug("ReplaceTokens: returning {0}", sb.ToString());
            return sb.ToString();
        }
        
        /// <summary>
        /// Builds the pricing lines for the barcode: products, then promotions (as Fee), charges
        /// and fees (both as Charge), storing subtotal and total in mSubtotal and mTotal. N2R
        /// orders also get one line per product record carrying its configured UPC, merged by SKU,
        /// with prices zeroed when paid online. Returns null when the calculator has no product
        /// lines.
        /// </summary>
        public List<PricingLineItem> GetLineItems(PricingCalculator _pricingCalc, ShoppingCartOrderAccessor _OrderAccessor, IRow[] productRecords)
        {
            List<PricingLineItem> lineItems = new List<PricingLineItem>();
            mSubtotal = 0;
            mTotal = 0;
            string strLineItemName = null;
            string strLineItemTag = null;
            string upcOverride = null;
            int iQuantity = 0;
            decimal decBandPrice = 0, decSolePrice = 0;
            eLineItemSubType type = default(eLineItemSubType);
            List<UsageInfo> usages = null;
            string usageStr = null;
            object creativeProductId = null;
            decimal decPrice = 0;
            int numPromotions = 0;
            int numCharges = 0;
            int numFees = 0;
            int numTaxes = 0;
            int numIncTaxes = 0;
            bool pricingEnabled = SummaryPrintWorker.PricingEnabled;

            // No product lines means no barcode lines at all.
            int numLineItems = _pricingCalc.GetNumLineItems(eLineType.ProductLineItemType);

            if (numLineItems < 1)
                return null;

            // mOverridePricingEnabled replaces the configured pricing flag with
            // mPricingEnabledOverrideValue.
            if (mOverridePricingEnabled) {
                pricingEnabled = mPricingEnabledOverrideValue;
            }

            // Get the number of line items of each type
            numCharges = _pricingCalc.GetNumLineItems(eLineType.ChargeLineItemType);
            numFees = _pricingCalc.GetNumLineItems(eLineType.FeeLineItemType);
            numPromotions = _pricingCalc.GetNumLineItems(eLineType.ServiceLineItemType);

            // Get the subtotal and the total
            _pricingCalc.GetLineItem(eLineType.SubtotalLineItemType, 0,
                          out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice,
                          out mSubtotal);

            // Like the subtotal above, the total is read from index 0 of its line type directly
            // into the field.
            _pricingCalc.GetLineItem(eLineType.TotalLineItemType, 0,
                          out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice,
                          out mTotal);

            int lineDestEst = -1;
            string destDummy = null;

            int totNumLineItems = numLineItems + numPromotions + numCharges + numTaxes + numIncTaxes + numFees;
            if (totNumLineItems > 0)
            {
                string localPricedOrderedProdID;
                int numberOfLineItemsAdded = 0;
                IRowCollection prodColl = (IRowCollection)mOrder.GetChild("ProductCollection");

                // Our pricing API returns detailed pricing for N2R orders (LineType/Charge/etc).
                // If this is an N2R order, we need to massage this returned data further
                // to get prices from the product records (which contain pricing for all 
                // items in the order).
                if (OrderIsNet2Retail)
                {
                    // PaidOnLine marks the order as prepaid, which zeros product prices below and
                    // changes the order type chosen by orderType.
                    if ((String)mOrder["PaymentMethod"] == "PaidOnLine")
                    {
                        Log.LogInfo("RpSummaryPrintWorker: Order is prepaid. {0}", (String)mOrder["PaymentMethod"]);
                        orderPrePaid = true;
                    }
                    for (int i = 0; i < numLineItems; i++)
                    {
                        _pricingCalc.GetLineItem(eLineType.ProductLineItemType, i,
                                     out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice,
                                     out creativeProductId, out lineDestEst, out destDummy,
                                     out type, out usages, out usageStr);
                        // Only ProductProper lines from the calculator are kept for N2R orders.
                        if (type == eLineItemSubType.ProductProper)
                        {
                            if (orderPrePaid)
                            {
                                // zero out prices on the order
                                decPrice = 0M;
                                decSolePrice = 0M;
                                decBandPrice = 0M;
                            }

                            string printLineItemName = strLineItemName;

                            if (LineItemsNeedTranslation(_OrderAccessor))
                            {
                                printLineItemName = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(strLineItemName));
                            }

                            // With no UPC from pricing, it comes from a product attribute named
                            // Charge.Name.<line name> through GetChargeUpcOverride.
                            if (upcOverride == null)
                            {
                                // look up the UPC in the config, since this is not a text hole
                                upcOverride = GetChargeUpcOverride(strLineItemName, productRecords);
                            }

                            PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Product, printLineItemName, strLineItemName, strLineItemTag, iQuantity, decPrice,
                                                                                  // sku
                                                      upcOverride,
                                                                                    decSolePrice, decBandPrice);
                            pli.serviceLevel = lineDestEst;
                            pli.destination = destDummy;
                            pli.subType = (PricingLineItem.SubLineType)type;
                            pli.usageInfos = usages;
                            lineItems.Add(pli);
                        }
                    }

                    numberOfLineItemsAdded = 0;
                    // Each record adds a line keyed by its looked-up UPC.
                    foreach (IRow productRecord in productRecords)
                    {
                        Object nameObj = productRecord[mProductNameField];
                        if (nameObj == null)
                        {
                            nameObj = "";
                        }

                        string lineItemName = (string)nameObj;

                        if (LineItemsNeedTranslation(_OrderAccessor))
                        {
                            lineItemName = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(lineItemName));
                        }
                        // The identifier gets a leading backslash so it can be appended directly
                        // to the N2RUPCLookup config path.
                        localPricedOrderedProdID = "\\" + (string)(object)productRecord["orderedproductidentifier"];

                        // attach a UPC code from the config to the N2R product
                        string upcCode = Cfg.GetString(@"N2RUPCLookup\" + localPricedOrderedProdID, @"N2R_UPC", "00000000000");
                        // The looked-up UPC, eleven zeros when not configured, is written back to
                        // the product record and the collection updated; records sharing a UPC
                        // merge below.
                        productRecord["upc"] = upcCode;
                        prodColl.Update();

                        int lineItemType = (int)PricingLineItem.LineType.Product;
                        // Name comes from the record; quantity, prices, destination and sub-type
                        // are overwritten from the record below.
                        PricingLineItem pli = new PricingLineItem((PricingLineItem.LineType)lineItemType, lineItemName, (string)(((object)productRecord[mProductNameField]) ?? ""), strLineItemTag, iQuantity, decPrice,
                                                             /* sku */upcCode, decSolePrice, decBandPrice);
                        pli.identifier = localPricedOrderedProdID;

                        if (orderPrePaid)
                        {
                            // zero out prices on the order
                            pli.solePrice = 0.0M;
                            pli.amount = 0.0M;
                        }
                        else
                        {
                            // unitprice gives the sole price and totalprice the amount; missing
                            // values count as 0.
                            object priceValue = productRecord["unitprice"] ?? 0.0M;
                            pli.solePrice = (decimal)priceValue;
                            priceValue = productRecord["totalprice"] ?? 0.0M;
                            pli.amount = (decimal)priceValue;
                        }

                        // Always use the quantity from the product record, no matter what
                        // is listed in line item for the N2R lookup
                        object repValue = productRecord["numberofcopies"] ?? 0;

                        // The record's copies replace whatever quantity the pricing line had.
                        pli.quantity = (int)repValue;
                        pli.serviceLevel = lineDestEst;
                        repValue = productRecord["originaldestination"] ?? "";
                        pli.destination = (string)repValue;
                        pli.subType = PricingLineItem.SubLineType.ProductProper;
                        pli.usageInfos = usages;

                        // A record whose SKU is already listed folds into that line with quantity
                        // and amount summed; others are appended.
                        if (listContains(lineItems, pli))
                        {
                            numberOfLineItemsAdded++;
                        }
                        else
                        {
                            lineItems.Add(pli);
                            numberOfLineItemsAdded++;
                        }
                    }
                }
                // If this is NOT an order type for which we can count on the line items
                // to meet our needs, i.e., anything but N2R orders for now, then we need
                // to create our own line items for products
                else
                {
                    for (int i = 0; i < numLineItems; i++)
                    {
                        _pricingCalc.GetLineItem(eLineType.ProductLineItemType, i,
                                     out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice,
                                     out creativeProductId, out lineDestEst, out destDummy,
                                     out type, out usages, out usageStr);

                        IRowCollection categoryToProductsCollection = (IRowCollection)mBOFactory.GetBO("CategoryToProductXRefCollection");
                        IRow[] theCategories = categoryToProductsCollection.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(strLineItemTag) + "'");

                        // A category in the reset list forces the barcode quantity to 1.
                        foreach (IRow category in theCategories)
                        {
                            if (_resetQtyCatIDs.Count > 0 && _resetQtyCatIDs.Contains((String)(((object)category["CategoryName"]).ToString())))
                            {
                                iQuantity = 1;
                            }
                        }

                        string printLineItemName = strLineItemName;

                        if (LineItemsNeedTranslation(_OrderAccessor))
                        {
                            printLineItemName = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(strLineItemName));
                        }

                        PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Product, printLineItemName, strLineItemName, strLineItemTag, iQuantity, decPrice,
                                                                          // sku
                                              upcOverride, decSolePrice, decBandPrice);
                        pli.serviceLevel = lineDestEst;
                        pli.destination = destDummy;
                        pli.subType = (PricingLineItem.SubLineType)type;
                        pli.usageInfos = usages;
                        lineItems.Add(pli);
                    }
                }
               
                for (int i = 0; i < numPromotions; i++)
                {
                    _pricingCalc.GetLineItem(eLineType.ServiceLineItemType, i,
                              out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice);

                    // Promotions are entered as Fee lines, so they pass the Product/Charge/Fee
                    // filter in createBarcodeData.
                    PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Fee, MediaSupport.Instance.GetTextString(strLineItemName), strLineItemName, strLineItemTag, iQuantity, decPrice,
                                              // sku
                                                       upcOverride, decSolePrice, decBandPrice);
                    lineItems.Add(pli);
                }

                for (int i = 0; i < numCharges; i++)
                {
                    _pricingCalc.GetLineItem(eLineType.ChargeLineItemType, i,
                              out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice);

                    PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Charge, MediaSupport.Instance.GetTextString(strLineItemName), strLineItemName, strLineItemTag, iQuantity, decPrice,
                                              // sku
                                                       upcOverride, decSolePrice, decBandPrice);
                    lineItems.Add(pli);
                }
               
                for (int i = 0; i < numFees; i++)
                {
                    _pricingCalc.GetLineItem(eLineType.FeeLineItemType, i,
                              out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice);

                    PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Charge, MediaSupport.Instance.GetTextString(strLineItemName), strLineItemName, strLineItemTag, iQuantity, decPrice,
                                              // sku
                                                       upcOverride, decSolePrice, decBandPrice);
                    lineItems.Add(pli);
                }
                
                for (int i = 0; i < numTaxes; i++)
                {
                    _pricingCalc.GetLineItem(eLineType.TaxLineItemType, i,
                              out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice);

                    PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.Tax, MediaSupport.Instance.GetTextString(strLineItemName), strLineItemName, strLineItemTag, iQuantity, decPrice,
                                              // sku
                                                       upcOverride, decSolePrice, decBandPrice);
                    lineItems.Add(pli);
                }

                for (int i = 0; i < numIncTaxes; i++)
                {
                    _pricingCalc.GetLineItem(eLineType.TaxLineItemType, i,
                              out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity, out decBandPrice, out decSolePrice, out decPrice);

                    PricingLineItem pli = new PricingLineItem(PricingLineItem.LineType.InclusiveTax, MediaSupport.Instance.GetTextString(strLineItemName), strLineItemName, strLineItemTag, iQuantity, decPrice,
                                              // sku
                                                       upcOverride, decSolePrice, decBandPrice);
                    lineItems.Add(pli);
                }
            }
            return lineItems;
        }

        /// <summary>
        /// Finds the first product with an attribute named Charge.Name.&lt;chargeName&gt;, then
        /// reads N2R_UPC from N2RUPCLookup\ProductCharges\&lt;attribute value&gt;. Returns the
        /// default eleven zeros when nothing is found or on error.
        /// </summary>
        public string GetChargeUpcOverride(string chargeName, IRow[] prodRows)
        {
            string result = @"00000000000";                    // no UPC value in pricing, the most common case is to return the default invalid value
            string productAttribVal = null;

            try
            {
                // look through the list of products to find one that has this attribute
                // can't rely on a single product being in the order.

                foreach (IRow productRow in prodRows)
                {
                    IRowCollectionBase productAttribColl = (IRowCollectionBase)productRow.GetChild("ProductAttributeCollection");

                    IRow[] attribs = productAttribColl.GetRows(true, "attributename = 'Charge.Name." + EscapeFilterValue(chargeName) + "'");

                    if ((attribs != null) && (attribs.Length > 0))
                    {
                        productAttribVal = (string)(object)attribs[0]["attributevalue"];
                        break;
                    }
                }

                if (productAttribVal != null)
                {
                    string chargeUPCLookup = @"N2RUPCLookup\ProductCharges\" + productAttribVal;

                    if (Cfg.KeyExists(chargeUPCLookup))
                    {
                        result = Cfg.GetString(chargeUPCLookup, @"N2R_UPC");
                        mLog.LogInfo("GetChargeUpcOverride: found UPC override '" + result + "' in N2RUPCLookup for charge name/value: '" + chargeName + "'/'" + productAttribVal + "'");
                    }
                    else
                    {
                        mLog.LogWarn("GetChargeUpcOverride: charge key NOT FOUND in N2RUPCLookup for product Attrib name/value: '" + chargeName + "'/'" + productAttribVal + "'");
                    }
                }
            }
            catch (Exception e)
            {
                mLog.LogErr("GetChargeUpcOverride exception: " + e.Message);
            }


            return result;
        }

        /// <summary>
        /// Every list entry with the same SKU is replaced by the incoming line with that entry's
        /// quantity and amount added. E.g. an entry with quantity 2 and 1.00 plus an incoming
        /// quantity 3 and 1.50 becomes quantity 5 and 2.50. The struct is passed by value, so the
        /// caller's copy is unchanged.
        /// </summary>
        private bool listContains(List<PricingLineItem> lstLineItems, PricingLineItem lineItem)
        {
            bool hasItem = false;
            for (int i = 0; i < lstLineItems.Count; i++)
            {
                // just compare by SKU
                if (lstLineItems[i].sku == lineItem.sku)
                {
                    lineItem.quantity += lstLineItems[i].quantity;
                    lineItem.amount += lstLineItems[i].amount;
                    lstLineItems[i] = lineItem;
                    hasItem = true;
                }
            }
            
            return hasItem;
        }

        /// <summary>
        /// Builds the QR barcode string: pricing lines plus optional order summary, promotional and
        /// finishing lines, filtered to Product, Charge and Fee types, then the header once
        /// followed by one entry per line. summaryPrints is passed only when the summary sheets are
        /// to be counted.
        /// </summary>
        private string createBarcodeData(PricingCalculator _pricingCalc, ShoppingCartOrderAccessor _OrderAccessor, IRow[] productRecords, List<IRow> summaryPrints)
        {
            string header;
            string entry;
            string barcodeString = "";

            // The per-barcode limit is read from this section; BCDFormat below is fixed in code,
            // split into header and per-item parts by ParseFormatString, with its leading digits
            // copied as literal text.
            string baseBarcodeSection = ConfigUtil.MakePath("KpkReceiptLineLayoutFile", "BarcodeDataFormats", "QRLineItems\\");

            // the header and line item formats
            string BCDFormat = @"2503{orderId,10:D10}{abbrOrderid,7:s7}{createdate,13:s13}{items}{sku,-12:s12}{qty:D4}{amt:D6}{/items}";

            // Entries per barcode; 0 or less keeps everything in one.
            int maxBCDataLength = (int)Cfg.GetInt(baseBarcodeSection, "MaxItemsPerBarcode");

            List<PricingLineItem> lineItems = new List<PricingLineItem>();
            List<PricingLineItem> printLineItems = new List<PricingLineItem>();
            System.Text.StringBuilder bcData = new System.Text.StringBuilder();
            System.Collections.ArrayList barcodesToCreate = new System.Collections.ArrayList();

            lineItems = GetLineItems(_pricingCalc, _OrderAccessor, productRecords);
            // A null list is replaced by an empty one so the extra lines can still be added.
            if (lineItems == null)
            {
                lineItems = new List<PricingLineItem>();
            }
            Log.LogInfo("Create Barcode Data, Line items length: {0}", lineItems.Count);

            if ((summaryPrints != null) && (summaryPrints.Count > 0))
            {
                PricingLineItem osp = new PricingLineItem(PricingLineItem.LineType.Product);

                osp.identifier = mSummaryPrintIdentifier;
                osp.name = "Order Summary Print";
                // The UPC is read from <identifier>_UPC, defaulting to eleven zeros.
                osp.sku = Cfg.GetString(mComponentName, mSummaryPrintIdentifier + "_UPC", "00000000000");
                foreach (IRow sprint in summaryPrints)
                {
                    // Quantity is the number of summary sheets added for this destination.
                    osp.quantity++;
                }

                if (osp.quantity > 0)
                {
                    lineItems.Add( osp);
                }
            }

            // Special case for promo prints
            if (IncludePromotionalPrintInQRCode && Cfg.GetBool(mOrderMassagerWorkerPromoPrintPath, mPromoPrintEnabledValueName, false))
            {
                // Promo prints count only when included in the QR code and enabled in the order
                // massager worker's task settings; N2R orders also need AddToN2ROrders there.
                if (!OrderIsNet2Retail || Cfg.GetBool(mOrderMassagerWorkerPromoPrintPath, mPromoPrintForN2ROrdersValueName, false))
                {
                    PricingLineItem promo = new PricingLineItem(PricingLineItem.LineType.Product);

                    promo.identifier = mPromotionalPrintIdentifier;
                    promo.name = "Promotional Print";
                    promo.sku = Cfg.GetString(mComponentName, @"4x6_PromotionalPrint_UPC", "00000000000");

                    // configuration control over top/bottom print is handed by order massager worker

                    if (Cfg.GetBool(mOrderMassagerWorkerPromoPrintPath, mPromoPrintOnTopValueName, false))
                    {
                        // Top and bottom promotional prints each add one.
                        promo.quantity += 1;
                    }

                    if (Cfg.GetBool(mOrderMassagerWorkerPromoPrintPath, mPromoPrintOnBottomValueName, false))
                    {
                        promo.quantity += 1;
                    }

                    if (promo.quantity > 0)
                    {
                        lineItems.Add( promo);
                    }
                }
            }

            // Special case for print finishing
            if (IncludeFinishingPrintsInQRCode && Cfg.GetBool(@"PrintFinishingInstructions\", mFinishingPrintEnabledValueName, false))
            {
                // Orders from one particular originating client get no finishing line.
                if (mOrder["originatingclient"] == null || (mOrder["originatingclient"] != null && !((object)mOrder["originatingclient"]).ToString().Equals(@"APEXMakeover")))
                {
                    RpOrderMassagerWorker.PrintFinishInstructionsGenerator finishingPrintCounter =
                        new RpOrderMassagerWorker.PrintFinishInstructionsGenerator(Log, true);      // true for 'non key' tags

                    // The generator counts the order's finishing prints; its count becomes the
                    // line quantity.
                    finishingPrintCounter.DoWork(mOrderID);

                    // prices and UPCs will be located in the config
                    if (finishingPrintCounter.TotalNumberOfFinishingPrints > 0)
                    {
                        PricingLineItem finish = new PricingLineItem(PricingLineItem.LineType.Product);

                        finish.identifier = mFinishingPrintIdentifier;
                        finish.name = "Finishing Instruction";
                        finish.sku = Cfg.GetString(mComponentName, @"4x6_PrintFinishingInstruction_UPC", "00000000000");
                        finish.quantity = finishingPrintCounter.TotalNumberOfFinishingPrints;

                        lineItems.Add( finish);
                    }
                }
            }

            try
            {
                // build print line items array, pull out cost and print flag
                for (int i = 0; i < lineItems.Count; i++)
                {
                    if (lineItems[i].type == PricingLineItem.LineType.Product ||
                        lineItems[i].type == PricingLineItem.LineType.Charge ||
                        lineItems[i].type == PricingLineItem.LineType.Fee)
                    {
                        Log.LogInfo("Line item info: {0} {1}, quantity {2}", lineItems[i].name, lineItems[i].type.ToString(), lineItems[i].quantity);
                        printLineItems.Add(lineItems[i]);
                    }
                }

                // Barcode and item counters are 1-based, matching the currentbc token.
                int currBCNum = 1;
                int currItemNum = 1;

                int totalBarcodesCount = 1;
                if (maxBCDataLength > 0) {
                    int totalItemsCount = printLineItems.Count;
                    // E.g. 25 lines at 10 per barcode need 1 + 24 / 10 = 3 barcodes; zero lines
                    // still count as 1.
                    totalBarcodesCount = 1 + (totalItemsCount - 1)/maxBCDataLength;
                }

                MiscInfo mi;
                mi.totalbcs = totalBarcodesCount;
                
                ParseFormatString(BCDFormat, out header, out entry);

                for (int i = 0; i < printLineItems.Count; i++)
                {
                    // When the current barcode is full its data is queued as a QRLineNode and the
                    // item count restarts with a new header.
                    if (maxBCDataLength > 0 && currItemNum > maxBCDataLength)
                    {
                        // add data to list for barcode creation, create new stringbuilder string, and reset counter
                        barcodesToCreate.Add( new QRLineNode(_barcodeAttributes,bcData.ToString()));
                        currItemNum = 1;
                        currBCNum++;
                    }
                    mi.currentbc = currBCNum;

                    // Each barcode starts with the header, formatted with an empty line so only
                    // order and barcode tokens have values.
                    if (currItemNum == 1)
                    {
                        bcData.Clear();
                        bcData.Append( ReplaceTokens(header, new PricingLineItem(), mi) );
                    }
                    bcData.Append( ReplaceTokens( entry, printLineItems[i], mi ) );

                    currItemNum++;
                }
                // The returned string is the data accumulated since the last header.
                barcodeString = bcData.ToString();
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception has occured creating barcode data: {0}", ex.ToString());
            }

            Log.LogInfo("BARCODE DATA STRING: {0}", barcodeString);

            return barcodeString;
        }

        /// <summary>
        /// Writes a 100 x 100 bitmap scaled from one yellow (creatives) or white pixel and made
        /// transparent, as the placeholder image. In QR mode it goes to qrcode&lt;orderid&gt;.bmp,
        /// otherwise to a single qrcode.bmp shared by all orders.
        /// </summary>
        private void createTransparentImage()
        {
            Bitmap bitmap = new Bitmap(1, 1);

            if (mOrderContainsCreatives)
            {
                bitmap.SetPixel(0, 0, System.Drawing.Color.Yellow);
            }
            else
            {
                bitmap.SetPixel(0, 0, System.Drawing.Color.White);
            }
            Bitmap bmp = new Bitmap(bitmap, 100, 100);
            bmp.MakeTransparent();

            if (_makeQRCode)
            {
                bmp.Save(_contentPath + "qrcode" + mOrderID + ".bmp");
            }
            else
            {
                bmp.Save(_contentPath + "qrcode.bmp");
            }
        }

        /// <summary>
        /// Encodes qrData as an alphanumeric QR code with medium error correction at scale 4,
        /// yellow background for creatives, and saves it next to the spec files. With a second
        /// sheet the code goes to qrcode2&lt;orderid&gt;.bmp and the first sheet's
        /// qrcode&lt;orderid&gt;.bmp gets the placeholder instead.
        /// </summary>
        private void CreateQRCode(string qrData)
        {
            Bitmap bm = new Bitmap(100, 100, PixelFormat.Format24bppRgb);
            // Create the QR Code with encoded data
            QRCodeEncoder qrCode = new QRCodeEncoder();
            qrCode.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
            qrCode.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            if (mOrderContainsCreatives)
            {
                qrCode.QRCodeBackgroundColor = System.Drawing.Color.Yellow;
            }
            qrCode.QRCodeVersion = 0;
            qrCode.QRCodeScale = 4;

            try
            {
                Image qrCodeImg = qrCode.Encode(qrData);
                // The canvas graphics is used to copy its DPI onto the encoded image.
                Graphics qrCodeGfx = GetGraphics(bm, null);
                ((Bitmap)qrCodeImg).SetResolution(qrCodeGfx.DpiX, qrCodeGfx.DpiY);

                // Determine the correct X position to put the QR code
                int posx = 0;
                // Centring offset on the 100-pixel canvas, clamped at 0 when the code is wider; a
                // 140-pixel code gives -20, so 0.
                posx = (bm.Width / 2) - (qrCodeImg.Width / 2);
                if (posx < 0)
                {
                    posx = 0;
                }

                qrCodeGfx.DrawImageUnscaled(qrCodeImg, posx, 0, qrCodeImg.Width, qrCodeImg.Height);

                if (_secondSheet)
                {
                    qrCodeImg.Save(_contentPath + "qrcode2" + mOrderID + ".bmp");

                    createTransparentImage();
                }
                else
                {
                    qrCodeImg.Save(_contentPath + "qrcode" + mOrderID + ".bmp");
                }
                qrCodeImg.Dispose();
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception occured rendering the QR code as a bitmap. e: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Copies a CTS template from _contentPath to newFile, then points the ImageFile source of
        /// the image labeled Image3 at qrcode&lt;orderid&gt;.bmp, or qrcode2&lt;orderid&gt;.bmp for
        /// the second page, stored as a bare file name. Path.Combine returns newFile unchanged when
        /// it is already rooted, as it is when AddProduct passes a full path.
        /// </summary>
        private void CreateSpecFile(string fileBase, string newFile, bool secondPage)
        {
            string fileName = "qrcode" + mOrderID + ".bmp";
            string orderTypeName = orderType();

            if (secondPage)
            {
                fileName = "qrcode2" + mOrderID + ".bmp";
            }

            // by default the file does not allow writing
            FileInfo oInfo = new FileInfo(Path.Combine(_contentPath,fileBase));
            // The template's read-only flag is cleared before copying.
            oInfo.IsReadOnly = false;
            File.Copy(Path.Combine(_contentPath,fileBase), Path.Combine(_contentPath,newFile));

            // Read back from the copied path.
            CTS.CTSFile file = CTS.CTSFile.ReadFile(newFile);
            
            // Change image to our QR code image
            foreach (CTS.Canvas canvas in file.Canvas)
            {
                foreach (CTS.Layer layer in canvas.Layer)
                {
                    if (layer.Item is CTS.Image)
                    {
                        CTS.Image image = (CTS.Image)layer.Item;

                        if (image.Label == "Image3" && image.ImageSource.Item is CTS.ImageFile)
                        {
                            CTS.ImageFile ifile = (CTS.ImageFile)image.ImageSource.Item;

                            ifile.Pathname = fileName;
                            image.ImageSource.Item = ifile;

                            // The file is rewritten each time a matching image is updated.
                            CTS.CTSFile.WriteFile(file, Path.Combine(_contentPath, newFile));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Localization key for the order type: N2R paid online, N2R pay in store, or the non-N2R
        /// default.
        /// </summary>
        private string orderType()
        {
            string orderTypeName = "";

            if (OrderIsNet2Retail && orderPrePaid )
            {
                orderTypeName = "OrderSummaryPrint.N2RPaidOnline";                 
            }
            else if (OrderIsNet2Retail )
            {
                orderTypeName = "OrderSummaryPrint.N2RPayInStore";  
            }
            else
            {
                orderTypeName = "OrderSummaryPrint.ServiceLevelSeconds";                  
            }
            
            return orderTypeName;
        }
        #endregion

        #region Abstract Functions from ReceiptBlockBuilder
        /// <summary>
        /// Required by ReceiptBlockBuilderBase; this worker produces no receipt lines itself.
        /// </summary>
        protected override IReceiptLineNode[] ProcessLine(string lineName, int currentPage, int numberOfPages, int currentCopy)
        {
            return null;
        }

        protected override void GetCustomLineAttributes(string lineConfigLocation)
        {
        }
        #endregion

        /// <summary>
        /// Each flag below is re-read from config on every access.
        /// </summary>
        private bool IncludeOrderSummaryPrintInQRCode
        {
            get
            {
                bool value = Cfg.GetBool(mComponentName, "IncludeOrderSummaryPrintInQRCode", false);
                return value;
            }
        }

        private bool IncludePromotionalPrintInQRCode
        {
            get
            {
                bool value = Cfg.GetBool(mComponentName, "IncludePromotionalPrintInQRCode", false);
                return value;
            }
        }

        private bool IncludeFinishingPrintsInQRCode
        {
            get
            {
                bool value = Cfg.GetBool(mComponentName, "IncludeFinishingPrintsInQRCode", false);
                return value;
            }
        }        

        private bool UseAlternateOSPForCreatives
        {
            get
            {
                bool value = Cfg.GetBool(mComponentName, "UseAlternateOSPForCreatives", false);
                return value;
            }
        }

        /// <summary>
        /// Renders the thumbnail(s) for a line item and places them on the order summary print.
        /// </summary>
        private void AddThumbnailsToLineItem(IRow summaryPrint, LineItem item, int lineItemIndex)
        {
            Log.LogInfo("AddFTLThumbnailsToLineItem entering method, line item index parameter = {0}", lineItemIndex);

            // Renders the line's first and optional last product into one image file, then
            // attaches it to the summary print; each failure is only logged.
            string outFile = RenderProductThumbnail(item.FirstProductRecordID, item.LastProductRecordID);

            if (outFile != null)
            {
                // The thumbnail image file has been put together and is reside at the path given by 
                // the string variable outFile.
                if (SetupThumbnailOnOSPPage(summaryPrint, outFile, lineItemIndex))
                {
                    Log.LogInfo("AddFTLThumbnailsToLineItem - the product preview image(s) were set up for use in the OPS CTS file");
                }
                else
                {
                    Log.LogErr("AddFTLThumbnailsToLineItem - setting up the thumbnail image file on the OSP failed.");
                }
            }
            else
            {
                Log.LogErr("AddFTLThumbnailsToLineItem - rendering the thumbnail image(s) failed.");
            }


            Log.LogInfo("AddFTLThumbnailsToLineItem exiting method");
        }

        /// <summary>
        /// Renders up to two product previews side by side into a PNG: a 0.9 x 0.4 inch background
        /// (two 0.4 inch cells with a 0.1 inch gap), each preview scaled to fit its cell,
        /// composited, then resampled to 540 x 240 pixels. A single preview is centred across the
        /// whole width. Returns the file path, or null on failure; the COM objects held here are
        /// released either way.
        /// </summary>
        private string RenderProductThumbnail(int prodId1, int prodId2)
        {
            Log.LogInfo("RenderProductThumbnail: entering method with product 1 ID = {0}, product 2 ID = {1}", prodId1, prodId2);

            // Cell size and gap in inches, and the output resolution in dots per inch.
            double thumbWidth  = 0.4;
            double thumbHeight = 0.4;
            double thumbFudgeWidth = 0.1;
            double imageDPI = 600;

            // Renderer controls
            //
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform product1Chain = null;      // to be used with constant source product1Chain
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform product2Chain = null;      // to be used with constant source product2Chain
            IImxConstantSource    bgSource = null; // COM2X-based control
            IImxCompositeOperation comp1 = null;     // to composite the thumbnails, COM2X-based control
            IImxCompositeOperation comp2 = null;     // to composite the thumbnails, COM2X-based control
            IImxResSelectOperation resSel = null;    // to perform final resolution adjustment to the composite image, COM2X-based control
            ImxPngImageSink pngSink = null;          // to take the renderer output and make a file out of it

            string outputFilePath = null;

            try
            {
                // Set up to render the thumbnail preview
                //
                BOFactory factory = new BOFactory();
                // A fresh order object supplies the product collection and originalorderid;
                // originalorderid selects the output folder.
                IRow order = (IRow) factory.GetBO("Order", mOrderID);
                IRowCollectionBase prodCol = (IRowCollectionBase) order.GetChild("ProductCollection");
                object oPrevId = order["originalorderid"];
                int nPrevOrderId = -1;
                if ( oPrevId != null )
                {
                    nPrevOrderId = (int) oPrevId;
                }
                outputFilePath = GetOutputPath( nPrevOrderId );
                Log.LogInfo("RenderProductThumbnail: Outfile string created, outputFilePath = {0}", outputFilePath);

                // The background is a 4-channel, 8-bit sRGB constant image.
                bgSource = new ImxConstantSourceClass();
                bgSource.Label = "Background";
                bgSource.Channels = 4;
                bgSource.ColorSpace = IMXCONSTANTSOURCECTRLLib.ImxColorSpace.COLORSPACE_sRGB;
                bgSource.DataType = IMXCONSTANTSOURCECTRLLib.ImxDataType.DATATYPE_UINT8;

                // The following sets the color by channel codes
                if (mOrderContainsCreatives)
                {
                    // Creatives set the third channel to its minimum; otherwise every channel is
                    // at its maximum.
                    bgSource.Code0 = bgSource.MaxRangeVal;
                    bgSource.Code1 = bgSource.MaxRangeVal;
                    bgSource.Code2 = bgSource.MinRangeVal;
                    bgSource.Code3 = bgSource.MaxRangeVal;
                }
                else
                {
                    bgSource.Code0 = bgSource.MaxRangeVal;
                    bgSource.Code1 = bgSource.MaxRangeVal;
                    bgSource.Code2 = bgSource.MaxRangeVal;
                    bgSource.Code3 = bgSource.MaxRangeVal;
                }
                bgSource.UnitOfMeasure = IMXCONSTANTSOURCECTRLLib.ImxSpatialUnit.SPATIALUNIT_Inches;
                bgSource.ImageWidth = thumbWidth + thumbFudgeWidth + thumbWidth;
                bgSource.ImageHeight = thumbHeight;

                // The preview comes from the product row with that id; a missing row throws, and
                // the catch returns null.
                IProductPreview prodInfo1 = (IProductPreview)prodCol.FindRows("productid = " + prodId1)[0];
                product1Chain = prodInfo1.GetPreviewChain() as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
                double scaledWidth1;
                double scaledHeight1;
                SetupResample(ref product1Chain, thumbWidth, thumbHeight, "Resample1",
                              out scaledWidth1, out scaledHeight1);

                double xPos1 = 0;
                double yPos1 = 0;

                if (prodId2 == 0)
                {
                    // The centre of the full 0.9 inch width is 0.45; a preview 0.3 inch wide
                    // starts at 0.3.
                    xPos1 = (thumbWidth + (0.5 * thumbFudgeWidth)) - (0.5 * scaledWidth1);  // center single thumbnail horizontally
                    yPos1 = (thumbHeight - scaledHeight1) / 2;                              // center thumbnail vertically
                }
                else
                {
                    xPos1 = (thumbWidth - scaledWidth1) / 2;                                // center first thumbnail in its cell
                    yPos1 = (thumbHeight - scaledHeight1) / 2;                              // center thumbnail vertically
                }

                // The first composite places preview 1 on the background.
                comp1 = new ImxCompositeOperationClass();
                comp1.Label = "Composition1";
                comp1.ImageSource = bgSource.ControlName();
                comp1.ForegroundSource = product1Chain.ControlName();
                comp1.XPos = xPos1;
                comp1.YPos = yPos1;

                string imgSrc = comp1.ControlName();    // if no second product then Resample2 does not get hooked to comp1 and gets chopped from the chain

                if (prodId2 != 0)
                {
                    IProductPreview prodInfo2 = (IProductPreview)prodCol.FindRows("productid = " + prodId2)[0];
                    product2Chain = prodInfo2.GetPreviewChain() as IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
                    double scaledWidth2;
                    double scaledHeight2;
                    SetupResample(ref product2Chain, thumbWidth, thumbHeight, "Resample2",
                                  out scaledWidth2, out scaledHeight2);

                    // The second cell starts at 0.5 inch (cell plus gap); a 0.3 inch preview is
                    // offset 0.05 inside it, giving 0.55.
                    double xPos2 = thumbWidth + thumbFudgeWidth + ((thumbWidth - scaledWidth2) / 2);
                    double yPos2 = (thumbHeight - scaledHeight2) / 2;

                    comp2 = new ImxCompositeOperationClass();
                    comp2.Label = "Composition2";
                    // The second composite places preview 2 on top of the first composite.
                    comp2.ImageSource = comp1.ControlName();
                    comp2.ForegroundSource = product2Chain.ControlName();
                    comp2.XPos = xPos2;
                    comp2.YPos = yPos2;

                    imgSrc = comp2.ControlName();
                }

                // 3rd operation: use REsSelect to return to screen resolution
                resSel = new ImxResSelectOperationClass();
                resSel.Label = "FinalResSelect";
                resSel.ImageSource = imgSrc;
                resSel.UseFixedResolution = true;
                // 0.9 inch x 600 gives 540 pixels wide, and 0.4 x 600 gives 240 high.
                resSel.XResolution = (int)(imageDPI * (thumbWidth + thumbFudgeWidth + thumbWidth));
                resSel.YResolution = (int)(imageDPI * thumbHeight);

                // 4th operation: specify the output
                pngSink = new ImxPngImageSinkClass();
                ((IImxPngImageSinkDisp)pngSink).Label = "ComSink";
                ((IImxPngImageSinkDisp)pngSink).ImageSource = resSel.ControlName();
                ((IImxPngImageSinkDisp)pngSink).Filename = outputFilePath;

                // 5: Do it!
                ((IImxPngImageSinkDisp)pngSink).Render();
            }
            catch (Exception e)
            {
                Log.LogErr("RenderProductThumbnail - Exception during processing: {0}", e);
                outputFilePath = null;
            }
            finally
            {
                // Release happens whether or not rendering succeeded.
                if (product1Chain != null)
                {
                    ReleaseComObj(product1Chain);
                }
                if (product2Chain != null)
                {
                    ReleaseComObj(product2Chain);
                }
                if (bgSource != null)
                {
                    ReleaseComObj(bgSource);
                }
                if (comp1 != null)
                {
                    ReleaseComObj(comp1);
                }
                if (comp2 != null)
                {
                    ReleaseComObj(comp2);
                }
                if (resSel != null)
                {
                    ReleaseComObj(resSel);
                }
                if (pngSink != null)
                {
                    ReleaseComObj(pngSink);
                }
            }

            Log.LogInfo("RenderProductThumbnail: exiting method");

            return outputFilePath;
        }

        /// <summary>
        /// Scales the preview to the largest size that fits the cell with its aspect ratio, then
        /// wraps the chain with a resample operation and hands that back through the ref argument.
        /// E.g. a 1200 x 1800 source in a 0.4 x 0.4 cell is first 0.4 x 0.6, too tall, so becomes
        /// 0.267 x 0.4.
        /// </summary>
        private void SetupResample(ref IMXRESSELECTOPERATIONCTRLLib.IImxTransform productChain, double cellW, double cellH, string resampleLabel,
                                    out double actualW, out double actualH)
        {
            // Set up to scale up just enough to fill the table cells
            double srcW = productChain.GetWidth(0);
            double srcH = productChain.GetHeight(0);
            // Fits to the cell width first, keeping the aspect ratio.
            actualW = cellW;
            actualH = actualW * (srcH / srcW);
            // Too tall, so it fits to the height instead.
            if (actualH > cellH)
            {
                actualH = cellH;
                actualW = actualH * (srcW / srcH);
            }

            IImxResampleOperation resampleOp = new ImxResampleOperationClass();
            resampleOp.Label = resampleLabel;
            resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.SPATIALUNIT_Inches;
            resampleOp.ImageWidth = actualW;
            resampleOp.ImageHeight = actualH;
            resampleOp.ImageSource = productChain.ControlName();

            // The caller's variable now refers to the resample operation, whose source is the
            // preview chain.
            productChain = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)resampleOp;
        }

        /// <summary>
        /// Drops every reference count on a COM object.
        /// </summary>
        private void ReleaseComObj(object comObject)
        {
            if (comObject != null)
            {
                while (Marshal.ReleaseComObject(comObject) > 0) ;
            }
        }

        /// <summary>
        /// Adds the rendered thumbnail file to the order summary print as an image input.
        /// </summary>
        private bool SetupThumbnailOnOSPPage(IRow summaryPrint, string outputFilePath, int lineItemIndex)
        {
            Log.LogInfo("SetupThumbnailOnOSPPage: entering method, path to file = {0}, line item index = {1}",
                        outputFilePath, lineItemIndex);

            bool success = true;

            try
            {
                // The preview image(s) have been created in the SummaryPrintWorker - now add the image to the order summary print as an image so that it
                // looks like the user simply uploaded this as an UQP
                DummyCheck check = new DummyCheck();
                InputMedia inputMedia = new InputMedia();
                inputMedia.TotalInputs = 1;
                inputMedia.MediaType = "HardDisk";
                inputMedia.CaptureDeviceManufacturer = "OrderSummaryPrint";
                inputMedia.CaptureDeviceModel = "";
                inputMedia.MediaFormat = "Fixed";

                OSPFileImageSource fileSource = new OSPFileImageSource(outputFilePath);
                fileSource.MediaObj = inputMedia;
                fileSource.OnRampEnhanceModeOverride = "None";        // This is a known string to the ColorEntCommonMkr DLL, it turns off the on ramp for the requested file and is internal during this print generation since CC are created to always target OSP files.

                ConversionErrorType convErr = default(ConversionErrorType);
                // The image is first added to the order, then wrapped in edits and attached as an
                // input of the summary print; either conversion failing throws to the catch and
                // returns false.
                fileSource.AddObjectToOrder((IBusinessObj)mOrder, null, check, out convErr);

                if (convErr != ConversionErrorType.Success)
                {
                    throw new Exception(String.Format(@"AddObjectToOrder failed: {0}", convErr));
                }

                // NOW APPLY THE ADDOBJECTTOORDER TO THE SUMMARY PRINT, SO WE HAVE MORE THAN A PRODUCT WITH ONE PRODUCTINPUT
                ImageEdits imageEdit = new ImageEdits(fileSource);
                ProductEdits productEdit = new ProductEdits(imageEdit);

                IProductInput productInput = productEdit.AddProductInputToOrder((IBusinessObj)mOrder, (IBusinessObj)summaryPrint, check, out convErr) as IProductInput;

                if (convErr != ConversionErrorType.Success)
                {
                    throw new Exception(String.Format(@"AddProductInputToOrder failed: {0}", convErr));
                }


                // set the image node label so that the CTS product is set with the thumbnail
                string OSPImageFormat = Cfg.GetString(mComponentName, "ImageHoleOSPLabelFormat");
                string OSPImageLabel = String.Format(OSPImageFormat, lineItemIndex);

                Log.LogInfo("SetupThumbnailOnOSPPage - setting image node label ");
                ((IRow)productInput)["Label"] = OSPImageLabel;

                // The order is saved after each thumbnail.
                mOrder.Update();
            }
            catch (Exception e)
            {
                Log.LogErr("SetupThumbnailOnOSPPage - exception during processing, exception = {0}", e);
                success = false;
            }

            Log.LogInfo("SetupThumbnailOnOSPPage - exiting method");

            return success;
        }

        /// <summary>
        /// Builds the path of the thumbnail image file for the order.
        /// </summary>
        private string GetOutputPath(int prevOrderId)
        {
            int useOrderId = mOrderID;
            string outputFilePath = null;

            string wkstn;
            uint slot;

            MultiheadHelper helper = new MultiheadHelper();
            helper.SlotInfoFromBoId(mOrderID, out slot, out wkstn);

            // When prevOrderId is given, that order's folder is used instead of this order's.
            if (prevOrderId != -1)
            {
                useOrderId = prevOrderId;
            }

            // Need to output to shared folder if we're in a multi-head configuration
            if (MultiheadHelper.IsDPS || MultiheadHelper.IsHost)
            {
                // On a DPS or host, an order from another slot (neither local nor DPS) without
                // secure transfer gets a path on its workstation's share:
                // \\<workstation>\CustomerAssets\Order_<id>\<guid>.png.
                if (slot != MultiheadHelper.LocalSlot && slot != MultiheadHelper.DPSSlot && !_secTransHelper.SecureFileTransfer)
                {
                    if (MultiheadHelper.IsDPS)
                    {
                        // Change to point to this workstation instead
                        StringBuilder path = new StringBuilder();
                        path.Append(@"\\");
                        path.Append(wkstn);
                        path.Append(@"\");
                        path.Append(String.Format("CustomerAssets\\Order_{0}\\{1}.png", useOrderId, Guid.NewGuid().ToString("N")));

                        outputFilePath = path.ToString();
                    }
                    else
                    {
                        // Point downstream on the remote DPS
                        StringBuilder path = new StringBuilder();
                        path.Append(@"\\");
                        path.Append(wkstn);
                        path.Append(@"\");
                        path.Append(String.Format("CustomerAssets\\Order_{0}\\{1}.png", useOrderId, Guid.NewGuid().ToString("N")));

                        outputFilePath = path.ToString();
                    }
                }
            }

            if (outputFilePath == null)
            {
                // Doubled braces in the format produce the literal {customer-assets-root}
                // placeholder, which PathAccessor.Qualify then resolves; each call uses a new
                // GUID, so each thumbnail gets its own file name.
                string outPath = String.Format(@"{{customer-assets-root}}\Order_{0}\{1}.png", useOrderId, Guid.NewGuid().ToString("N"));
                outputFilePath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(outPath, true);
            }

            return outputFilePath;
        }

        /// <summary>
        /// Read config for any new product IDss that affect which OSP we use.
        /// </summary>
        /// <returns>List with product strings</returns>
        private List<string> GetCreativesProductList()
        {
            string[] priceablePFIKeys = Cfg.GetSubKeyNames(@"PrintFinishingInstructions\PrintFinishingInstructions\");
            string reloString = "";
            // Joins each subkey's ProductIds with commas, e.g. A,B and C give A,B,C; empty pieces
            // from missing values are dropped by RemoveEmptyEntries.
            for ( int i = 0; i < priceablePFIKeys.Length; i++ )
            {
                reloString += Cfg.GetString(@"PrintFinishingInstructions\PrintFinishingInstructions\" + priceablePFIKeys[i], "ProductIds", null );
                if( i + 1 != priceablePFIKeys.Length )
                {
                    reloString += ",";
                }
            }
            List<string> priceableProdIdResults = new List<string>(reloString.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            return priceableProdIdResults;
        }


        #endregion Processing

        #region Private Class
        /// <summary>
        /// One summary print line: a localized display name, a quantity that grows as records
        /// merge, a price string, and the product record ids of up to two thumbnails, 0 meaning
        /// none.
        /// </summary>
        public class LineItem
        {
            /// <summary>
            /// Set by DoTask from RemoveNewlinesFromProductNames.
            /// </summary>
            public static bool StripNewlines = false;

            /// <summary>
            /// Resolves the display name: the identifier itself in QR mode or without a factory,
            /// otherwise the externalproductname of the single internalLab outgoing product map
            /// row. Names containing a ProductTypesForNameFix entry are localized with
            /// PriceableItemPrefix first, falling back to the plain key when no text exists; N2R
            /// names are used as they are; others are localized. Empty results fall back to the
            /// identifier.
            /// </summary>
            public LineItem(IBOFactory boFactory, string productIdentifier, int  initialQuantity, string productPrice,
                            Velneto.RetailPlatform.Logging.LoggingHelper log, bool makeQRCode, bool forN2R)
            {
                // Initialize private variables
                mQuantity = initialQuantity;
                mProductPrice = productPrice;
                FirstProductRecordID = 0;
                LastProductRecordID = 0;
                SeparateLineItem = false;

                // Verify expected parameters are present
                if (productIdentifier == null || productIdentifier.Length == 0)
                {
                    // An empty identifier gives the name ??? and returns before newline stripping.
                    log.LogErr("null or empty productIdentifier passed to SummaryPrintWorker.LineItem constructor");
                    mLocalizedProductName = "???";
                    return;
                }

                // We need products to contain their localized names
                try
                {
                    this.ProductIdentifier = productIdentifier;
                    string productName = null;
                    // Check if we want to look for an internally lab'd name
                    if (boFactory == null || makeQRCode)
                    {
                        // It makes no sense to lookup the externalproductname.
                        productName = productIdentifier;
                    }
                    else
                    {
                        // Looking for internallab productname in the outgoingproductmap table.
                        IBusinessObj boOutgoingProductMapCollection = null;

                        try
                        {
                            boOutgoingProductMapCollection = boFactory.GetBO("outgoingproductmapcollection", false);

                            if (boOutgoingProductMapCollection == null)
                            {
                                log.LogErr("Failed to get the outgoingproductmapcollection bo when attempting lookup for productidentifier {0}", productIdentifier);
                                productName = productIdentifier;
                            }
                            else
                            {
                                IRow[] productMapTableRows = null;
                                // Looks up the internalLab mapping of this identifier.
                                string filter = "destination = 'internalLab' and productidentifier = '";
                                filter += EscapeFilterValue(productIdentifier);
                                filter += "'";

                                if (((IRowCollectionBase)boOutgoingProductMapCollection).IsGetAllRowsCollection)
                                {
                                    productMapTableRows = ((IRowCollectionBase)boOutgoingProductMapCollection).FindRows(filter);
                                }
                                else
                                {
                                    productMapTableRows = ((IRowCollectionBase)boOutgoingProductMapCollection).GetRows(true, filter);
                                }

                                if (productMapTableRows == null || productMapTableRows.Length == 0)
                                {
                                    // If we didn't find an outgoing product map for the order destination, use the product identifier
                                    productName = productIdentifier;
                                }
                                else if (productMapTableRows.Length > 1)
                                {
                                    log.LogErr("Found more than one match for productidentifier {0} and destination 'internalLab' in the outgoingproductmap table", productIdentifier);
                                    productName = productIdentifier;
                                }
                                else // Found a single entry
                                {
                                    // A single mapping gives its externalproductname; a null
                                    // column gives an empty name, which later falls back to the
                                    // identifier.
                                    productName = (string)(((object)productMapTableRows[0]["externalproductname"]) ?? "");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.LogErr("Exception caught when trying to obtain productidentifier to localize product with identifier {0}: {1}",
                                        productIdentifier, ex.ToString());
                            productName = productIdentifier;
                        }
                        finally
                        {
                            if (boOutgoingProductMapCollection != null)
                            {
                                boOutgoingProductMapCollection.Dispose();
                                boOutgoingProductMapCollection = null;
                            }
                        }
                    }

                    // Look to see if we want to append a size cat to the product name
                    string productTypesToFix = Cfg.GetString(mComponentName, @"ProductTypesForNameFix");
                    string[] productTypesToFixArr = productTypesToFix.Split(new Char[] { ',' });

                    bool fix = false;
                    // Substring match; an empty entry, e.g. from a trailing comma, matches every
                    // name.
                    foreach (string s in productTypesToFixArr)
                    {
                        if (productName.Contains(s) == true)
                        {
                            fix = true;
                        }
                    }
                    if (fix == true)
                    {
                        StringBuilder printableItemKey = new StringBuilder(Cfg.GetString(mComponentName, @"PriceableItemPrefix"));
                        printableItemKey.Append(productName);
                        string aName = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(printableItemKey.ToString()));

                        // GetTextString returning the key unchanged is taken to mean no prefixed
                        // text exists.
                        if (aName == printableItemKey.ToString())
                        {
                            string productKey = MediaSupport.Instance.GetMetricOrEnglishKey(productName);
                            mLocalizedProductName = MediaSupport.Instance.GetTextString(productKey);
                        }
                        else
                        {
                            mLocalizedProductName = aName;
                        }
                    }
                    else if (forN2R == false)
                    {
                        string productKey = MediaSupport.Instance.GetMetricOrEnglishKey(productName);
                        mLocalizedProductName = MediaSupport.Instance.GetTextString(productKey);
                    }
                    else
                    {
                        // N2R names are already display names and are used without localization.
                        mLocalizedProductName = productName;
                    }
                    
                    // Check for error
                    if (mLocalizedProductName == null || mLocalizedProductName.Length == 0)
                    {
                        log.LogErr("Attempt to localize productIdentifier \"{0}\" resulted in a null or empty string", productIdentifier);
                        mLocalizedProductName = productIdentifier;
                    }
                }
                catch (Exception ex)
                {
                    log.LogErr("Exception caught when trying to obtain localized product name for product with identifier {0}: {1}",
                                productIdentifier, ex.ToString());
                    mLocalizedProductName = productIdentifier;
                }

                // if config specify no new lines, strip the new lines from the mProductName
                if (StripNewlines)
                {
                    // Line feeds become spaces and carriage returns are removed.
                    mLocalizedProductName = mLocalizedProductName.Replace('\n', ' ');
                    mLocalizedProductName = mLocalizedProductName.Replace("\r", null);
                }
            }

            public string ProductName
            {
                get
                {
                    return mLocalizedProductName;
                }
            }

            /// <summary>
            /// Settable only inside this assembly; BuildLineItemList uses it for category lookups.
            /// </summary>
            public string ProductIdentifier
            {
                get;
                internal set;
            }

            /// <summary>
            /// Product record id of the first thumbnail, 0 when none.
            /// </summary>
            public int FirstProductRecordID
            {
                get;
                set;
            }

            /// <summary>
            /// Product record id of the second thumbnail, 0 when none.
            /// </summary>
            public int LastProductRecordID
            {
                get;
                set;
            }

            /// <summary>
            /// True for lines that must not merge with other records, such as products in
            /// separate-thumbnail categories; it also makes GetPrice use the record's own copies.
            /// </summary>
            public bool SeparateLineItem
            {
                get;
                set;
            }

            public int Quantity
            {
                get
                {
                    return mQuantity;
                }
            }

            public string ProductPrice
            {
                get
                {
                    return mProductPrice;
                }
                set
                {
                    mProductPrice = value;
                }
            }

            /// <summary>
            /// Adds copies merged from another record; GetQuantity never returns a negative value,
            /// so the quantity does not shrink.
            /// </summary>
            public void Add(int additionalQuantity)
            {
                mQuantity += additionalQuantity;
            }

            private string mLocalizedProductName;
            private int mQuantity;
            private string mProductPrice;
        }

        /// <summary>
        /// Value of one named field on the summary print other than the line items. The constructor
        /// resolves the value from config once; GetValue returns it, filling in page number and
        /// count when the definition uses them.
        /// </summary>
        private class TextHole
        {
            /// <summary>
            /// A disabled hole (per-hole flag under OrderSummaryPrintTextHoleEnabled or
            /// SummaryPrintTextHoleEnabled) keeps an empty value. Otherwise
            /// TextHoleValues\&lt;name&gt; lists comma-separated token names: one token gives a
            /// fixed value, several make the first a format and the rest its arguments. Without a
            /// definition the order column of the same name is shown.
            /// </summary>
            public TextHole(string textHoleName, IRow order, int nOrderID, string destination, 
                            Velneto.RetailPlatform.Logging.LoggingHelper log, PricingCalculator _pricingCalc, 
                            int lineItemCnt, bool orderHasNonLocalProducts)
            {
                this.mDestination = destination;

                mName = "";
                mValue = "";

                if (textHoleName == null || textHoleName.Length == 0)
                {
                    log.LogErr("null or empty text hole name passed to constructor of SummaryPrintWorker.TextHole for order with ID {0}",
                               nOrderID);
                    return;
                }

                mName = textHoleName;

                // Check whether text hole has been turned off using the config setting
                bool enabled = true;
                if (destination == null)
                {
                    enabled = Velneto.RetailPlatform.Config.Cfg.GetBool("SummaryPrintWorker\\OrderSummaryPrintTextHoleEnabled", mName, true);
                }
                else
                {
                    enabled = Velneto.RetailPlatform.Config.Cfg.GetBool("SummaryPrintWorker\\SummaryPrintTextHoleEnabled", mName, true);
                }
                if (!enabled)
                {
                    return;
                }

                // Get the value of the text hole.  This implementation uses the name of the text hole as a direct key into
                // the configStore table, and looks for a "TokenType" and "TokenData" entry.  The "TokenType" specifies
                // how to set the text in the text hole, and in one case, causes the TokenData string to be evaluated
                // to determine the value.
                try
                {
                    string tokenStr = Cfg.GetString(@"SummaryPrintWorker\TextHoleValues", mName, null);

                    if (tokenStr != null)
                    {
                        // E.g. the definition PageFmt,PageNum,PageCnt, where PageFmt is the
                        // literal Page {0} of {1}, renders Page 2 of 3 on page 2 of 3.
                        string[] tokenNames = tokenStr.Split(comma);
                        // The first token is resolved with argIndex -1, marking it as the format
                        // position.
                        this.mFormat = GetTokenValue(tokenNames[0], -1, order, nOrderID, log, _pricingCalc, lineItemCnt, orderHasNonLocalProducts);
                        if (tokenNames.Length == 1)
                        {
                            this.mValue = mFormat;
                            mFormat = null;
                        }
                        else
                        {
                            this.mArgs = new object[tokenNames.Length - 1];
                            for (int i = 0; i < this.mArgs.Length; i++)
                            {
                                // Arguments are numbered from 0, so the second token listed fills
                                // {0}.
                                this.mArgs[i] = GetTokenValue(tokenNames[i+1], i, order, nOrderID, log, _pricingCalc, lineItemCnt, orderHasNonLocalProducts);
                            }

                            mValue = null;
                            // Without page tokens the formatted value never changes, so it is
                            // computed once and the arguments dropped.
                            if (mIndexPageNum < 0 && mIndexPageCnt < 0)
                            {
                                // no need format since both page #/count are missing, just assume the format is fixed string
                                mValue = GetValue(0, 0, log);

                                mArgs = null;
                                mFormat = null;
                            }
                        }
                        return;
                    }

                    // We fell through out of the entry in the config store; assume that
                    // the text hole name matches a column name in the order table, and display
                    // the value of that field.
                    try
                    {
                        // A missing column or null value leaves the value empty.
                        object v = order[mName];
                        if (v != null && !Convert.IsDBNull(v))
                        {
                            mValue = v.ToString();
                            if (mValue == null)
                            {
                                mValue = "";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.LogWarn("Exception caught when attempting to retrieve value of field \"{0}\" from order with order ID {1}: {2}",
                                    mName, nOrderID, ex.ToString());
                    }
                }
                catch (Exception ex)
                {
                    log.LogWarn("Exception caught in SummaryPrintWorker.TextHole constructor for text hole name \"{0}\": {1}",
                                mName, ex.ToString());
                }
            }

            public string Name
            {
                get
                {
                    return mName;
                }
            }

            /// <summary>
            /// Fixed values return directly; otherwise page arguments are placed at their recorded
            /// indices and the format applied. If every argument is empty the hole is blank, so a
            /// format such as Lab ID: {0} disappears when the id is empty.
            /// </summary>
            public string GetValue(int nPageNum, int nPageCount, Velneto.RetailPlatform.Logging.LoggingHelper log)
            {
                // If we have a simple string, just return it
                if (mValue != null)
                {
                    return mValue;
                }

                // Otherwise, do some formatting using the arguments we were cached
                if (mFormat == null)
                {
                    return "";
                }

                // Fill in the page number and page count arguments, if they are referenced
                if (mIndexPageNum >= 0)
                {
                    mArgs[mIndexPageNum] = nPageNum;
                }

                if (mIndexPageCnt >= 0)
                {
                    mArgs[mIndexPageCnt] = nPageCount;
                }

                // Check it all the arguments are the empty string, and blank out the value if they are.
                // We need to look at all the arguments for emptiness, not just one of them.
                bool empty = true;
                // Checked after the page arguments are filled in, so a page number alone keeps the
                // hole visible.
                for (int i = 0; i < mArgs.Length; i++)
                {
                    string v = mArgs[i].ToString();
                    if (v != null && v.Length > 0)
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                {
                    return "";
                }

                // We can use a standard .Net string.Format function, as long as we pass it the
                // parameters gathered together in this class's constructor.
                string ret = string.Format(mFormat, mArgs);
                return ret;
            }

            /// <summary>
            /// Resolves a token from SummaryPrintWorker\Tokens\&lt;token&gt; by its TokenType and
            /// TokenData. Page number and count tokens return null and record their argument index
            /// for GetValue; argIndex -1 means the token is the format itself, which page tokens
            /// cannot be. Unknown types and errors give empty strings.
            /// </summary>
            private string GetTokenValue(string token, int argIndex, IRow order, int nOrderID, 
                                         Velneto.RetailPlatform.Logging.LoggingHelper log, PricingCalculator _pricingCalc, 
                                         int lineItemCnt, bool orderHasNonLocalProducts)
            {
                if (token == null || token.Length == 0)
                {
                    log.LogWarn("Null or empty token name passed to SummaryPrintWorker.TextHole.GetTokenValue");
                    return "";
                }

                string tokenLocation = @"SummaryPrintWorker\Tokens\" + token;

                // The string that is retrieved here indicates what kind of token this is, which indicates
                // how that token string is interpreted to come up with the value of the token.
                string tokenType = Cfg.GetString(tokenLocation, "TokenType", null);
                string tokenData = Cfg.GetString(tokenLocation, "TokenData", "");

                if (tokenType == null)
                {
                    log.LogWarn("No \"TokenType\" defined for SummaryPrintWorker token \"{0}\"", token);
                    return "";
                }

                // If the token is a config value, split up the TokenData setting string into a config store location,
                // and a key: format <config store location>"\"<key>

                // We look for the last instance of a backslash ('\'), and break it at that point.  If there
                // are no backslashes, the "location" is the empty string, and the key is the whole
                // string.  If the string ends with a backslash, the key is the emptry string.  Otherwise,
                // everything to the left of the last backslash is the location, and things to the right
                // is the key.
                if (tokenType == "Config Value")
                {
                    // Splits at the last backslash exactly as CheckConfigValue does.
                    int pos = tokenData.LastIndexOf(@"\");
                    string keyPart = null;
                    string valuePart = null;

                    if (pos < 0)
                    {
                        keyPart = "";
                        valuePart = tokenData;
                    }
                    else if (pos == tokenData.Length - 1)
                    {
                        keyPart = tokenData.Substring(0, pos);
                        valuePart = "";
                    }
                    else
                    {
                        keyPart = tokenData.Substring(0, pos);
                        valuePart = tokenData.Substring(pos + 1);
                    }

                    string ret = Cfg.GetString(keyPart, valuePart, null);
                    if (ret == null)
                    {
                        log.LogWarn("When retrieving the value for SummaryPrintWorker token \"{0}\", Cfg.GetString(\"{1}\",\"{2}\",null) returned null",
                                    token, keyPart, valuePart);
                        return "";
                    }
                    return ret;
                }
                else if (tokenType == "Database Field")
                {
                    // We are expecting either a field in the Order table, or a field in the Customer table,
                    // which is really a related object within the Order necessary to access the field.
                    // The form of the TokenString in this case is "Customer.<customer table column name>"
                    // or
                    // is "Order.<order table column name" or simply "<order table column name>",
                    // indicating the data in the table column specified.  For the customer/order object to
                    // have a good value, the object must be
                    // present in the Order.
                    string objectName = null;
                    IRow obj = null;
                    // Customer.<col> reads the order's customer child; Order.<col> or a bare <col>
                    // read the order; other prefixed forms are logged and give empty.
                    int firstDot = tokenData.IndexOf(@".");
                    if (firstDot >= 0)
                    {
                        // Extract the table column name from all the string to the right
                        // of the first dot.
                        objectName = tokenData.Substring(firstDot + 1);

                        // Get the order or customer object corresponding to the object name,
                        // specified in the token string.
                        if (tokenData.IndexOf("Customer.") == 0)
                        {
                            obj = (IRow)order.GetChild("Customer", false);
                            if (obj == null)
                            {
                                log.LogWarn("Error in SummaryPrintWorker.TextHole.GetTokenValue when attempting to retrieve value of field \"{0}\" from order with order ID = {1} -- there is no customer record for this order",
                                            tokenData, nOrderID);
                            }
                        }
                        else if (tokenData.IndexOf("Order.") == 0)
                        {
                            obj = order;
                        }
                        else
                        {
                            log.LogWarn("Error in SummaryPrintWorker.TextHole.GetTokenValue unexpected token data string \"{0}\" for token type \"Database Field\"");
                        }
                    }
                    else
                    {
                        // If there is no dot, assume the whole string is just a field in the order.
                        objectName = tokenData;
                        obj = order;
                    }

                    if (obj != null)
                    {
                        try
                        {
                            object retVal = null;

                            // The OrderNumber value may not be populated in the Order BO yet, so we try a few
                            // times to see if it gets filled in (see RP-883)
                            if ((string.Compare(tokenData, "ordernumber", true)) == 0)
                            {
                                // Only a bare ordernumber, in any case, is retried: it is re-read
                                // from a fresh order object once a second, up to nine more times,
                                // until it is non-null.
                                int numTries = 1;
                                retVal = obj[objectName];
                                while (numTries < 10 && (retVal == null || Convert.IsDBNull(retVal)))
                                {
                                    log.LogInfo("Going to sleeping for 1 second in hopes that OrderNumber will get filled-in...");
                                    System.Threading.Thread.Sleep(1000);
                                    // don't get or refresh the whole order, just the specific column we need
                                    BOFactory factory = new BOFactory();
                                    // A new order object is fetched on each retry and disposed at
                                    // once so no cached copy is kept.
                                    IBusinessObj boObject = factory.GetBO("order", obj.Id);
                                    try
                                    {
                                        retVal = ((IRow)boObject)[objectName];
                                    }
                                    finally
                                    {
                                        // let's make sure we do not keep a cache of order BO
                                        boObject.Dispose();
                                    }
                                    numTries++;
                                }

                                if (retVal == null || Convert.IsDBNull(retVal))
                                {
                                    log.LogWarn("Could not retrieve OrderNumber after {0} attempts", numTries);
                                }
                            }
                            else // this is the default case, except for OrderNumber
                            {
                                retVal = obj[objectName];
                            }

                            if (retVal != null && !Convert.IsDBNull(retVal))
                            {
                                string ret = retVal.ToString();
                                if (ret != null)
                                {
                                    return ret;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.LogWarn("Exception caught during SummaryPrintWorker.TextHole.GetTokenValue when attempting to retrieve value of field \"{0}\" from order/customer where (order ID = {1}), (bus obj = {2}), and (field name = \"{3}\"): {4}", 
                                        tokenData, nOrderID, obj.Name, objectName, ex.ToString());
                        }
                    }

                    return "";
                }
                else if (tokenType == "Literal String")
                {
                    // Literal text is returned as stored, so it can also serve as the format
                    // string.
                    return tokenData;
                }
                else if (tokenType == "Localized String")
                {
                    return MediaSupport.Instance.GetTextString(tokenData);
                }
                else if (tokenType == "Current Date")
                {
                    // Localize the date
                    DateTime dt = DateTime.Now;
                    // Today's date in the current culture's short date pattern.
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(Languages.CurrentCultureCode);
                    string retVal = dt.ToString(ci.DateTimeFormat.ShortDatePattern);

                    return retVal;
                }
                else if (tokenType == "Summary Print Page Number")
                {
                    if (argIndex < 0)
                    {
                        log.LogErr("First token \"{0}\" in a SummaryPrintWorker text hole definition must be a format string -- it cannot be of type \"{1}\" (see SummaryPrintWorker.xml)",
                                   token, tokenType);
                    }
                    else
                    {
                        mIndexPageNum = argIndex;
                    }
                    return null;
                }
                else if (tokenType == "Summary Print Page Count")
                {
                    if (argIndex < 0)
                    {
                        log.LogErr("First token \"{0}\" in a SummaryPrintWorker text hole definition must be a format string -- it cannot be of type \"{1}\" (see SummaryPrintWorker.xml)",
                                   token, tokenType);
                    }
                    else
                    {
                        mIndexPageCnt = argIndex;
                    }
                    return null;
                }
                else if (tokenType == "Lab Order ID")
                {
                    // Try to use the Lab Order ID generator
                    string labOrderID = null;
                    try
                    {
                        // The lab order id generator is chosen by the destination captured in the
                        // constructor, null for the order summary.
                        ILabOrderIDGenerator gen = LabOrderIDFactory.Instance.GetLabOrderIDGen(mDestination);
                        if (gen != null)
                        {
                            labOrderID = gen.GetLabOrderID(nOrderID);
                            if (labOrderID == null || labOrderID.Length == 0)
                            {
                                log.LogWarn("LabOrderID returned by LabOrderIDFactory for order {0} and destination \"{1}\" is null or empty -- will drop back to using labid from Order object",
                                            nOrderID, mDestination);
                            }
                            else
                            {
                                return labOrderID;
                            }
                        }
                        else
                        {
                            log.LogWarn("LabOrderIDFactory does not recognize destination \"{0}\" -- will drop back to using labid from Order object",
                                        mDestination);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.LogWarn("Exception caught when trying to get LabOrderID for order {0} and destination \"{1}\"  from LabOrderIDFactory -- will drop back to using labid from Order object: {2}",
                                    nOrderID, mDestination, ex.ToString());
                    }

                    // Fall back to the 'labid' field in the order.
                    try
                    {
                        object v = order["labid"];
                        if (v != null && !Convert.IsDBNull(v))
                        {
                            string ret = v.ToString();
                            if (ret != null)
                            {
                                return ret;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.LogWarn("Exception caught during SummaryPrintWorker.TextHole.GetTokenValue when attempting to retrieve value of field \"labid\" from order with order ID {0}: {1}",
                                    nOrderID, ex.ToString());
                    }

                    return "";
                }
                else if (tokenType == "Exclude Tax Text")
                {
                    return MediaSupport.Instance.GetTextString("OrderSummaryPrint.ExcludeTax");
                }
                else if (tokenType == "Scan Code Text")
                {
                    // The scan-code text is produced only for fewer than five line items, the same
                    // threshold above which the QR code moves to its own sheet; with more it falls
                    // through to the unrecognized-type warning and an empty string.
                    if (lineItemCnt < 5)
                    {
                        return MediaSupport.Instance.GetTextString("OrderSummaryPrint.ScanCode");
                    }
                }
                else if (tokenType == "Order Type String")
                {
                    string orderType = "";
                    // Same order type keys as orderType, plus service-level hours for DPS orders
                    // that have products above service level 1.
                    if ((Boolean)order["Net2Retail"] && (String)order["PaymentMethod"] == "PaidOnLine")
                    {
                        orderType = MediaSupport.Instance.GetTextString( "OrderSummaryPrint.N2RPaidOnline" );
                    }
                    else if ((Boolean)order["Net2Retail"])
                    {
                        orderType = MediaSupport.Instance.GetTextString( "OrderSummaryPrint.N2RPayInStore" );
                    }
                    else if (MultiheadHelper.IsDPS && orderHasNonLocalProducts)
                    {
                        orderType = MediaSupport.Instance.GetTextString( "OrderSummaryPrint.ServiceLevelHours" );
                    }
                    else
                    {
                        orderType = MediaSupport.Instance.GetTextString( "OrderSummaryPrint.ServiceLevelSeconds" );
                    }
                    return orderType;
                }
                else if (tokenType == "Order Date Created")
                {
                    // The value used in this case is the 'created' column in the order table
                    return DateTime.Parse(order["created"].ToString()).ToString("yyyy/MM/dd");
                }
                else if (tokenType == "Order Total Price")
                {
                    string ret = "";

                    // N2R totals come from the order's total column; others are summed from the
                    // calculator: band price times quantity per product line, with the sole price
                    // added when that product is 0, plus band price times quantity per charge.
                    if ((Boolean)order["Net2Retail"])
                    {
                        ret = String.Format("{0:C2}", (decimal)(order["total"]));
                    }
                    else
                    {
                        int iNumLineItems = 0;
                        int iNumChargeItems = 0;
                        string strLineItemName = null;
                        string strLineItemTag = null;
                        string upcOverride = null;
                        int iQuantity = 0;
                        decimal decBandPrice = 0, decSolePrice = 0;
                        decimal retVal = 0;
                        int iDestinationEstimateDummy = 0;
                        string destDummy = null;

                        iNumLineItems = _pricingCalc.GetNumLineItemsForProducts();
                        iNumChargeItems = _pricingCalc.GetNumLineItemsForCharges();
                        decimal total = 0.0M;
                        decimal packTotal;

                        bool pricingEnabled = SummaryPrintWorker.PricingEnabled;

                        for (int i = 0; i < iNumLineItems; i++)
                        {
                            _pricingCalc.GetLineItemForProducts(i, out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity,
                                           out decBandPrice, out decSolePrice, out retVal, out iDestinationEstimateDummy, 
                                           out destDummy);

                            packTotal = decBandPrice * iQuantity;
                            total += packTotal;
                            if(packTotal == 0 && decSolePrice > 0)
                            {
                                total += decSolePrice;
                            }

                        }

                        for (int i = 0; i < iNumChargeItems; i++)
                        {
                            _pricingCalc.GetLineItemForCharges(i, out strLineItemTag, out strLineItemName, out upcOverride, out iQuantity,
                                           out decBandPrice, out decSolePrice, out retVal);

                            total += decBandPrice * iQuantity;
                        }

                        ret = String.Format("{0:C2}", total);
                    }
                    return ret;
                }
                else if (tokenType == "Wait Bin Number")
                {
                    string orderNum = nOrderID.ToString();
                    // Order ids with more than five digits show their last six digits,
                    // zero-padded; e.g. 12345678 gives 345678 and 10000005 gives 000005. Shorter
                    // ids give an empty string.
                    if (nOrderID > 0 && orderNum.Length > 5)
                    {
                        string returnVal = (nOrderID % 1000000).ToString().PadLeft(6, '0');
                        return returnVal;
                    }
                    else
                    {
                        return "";
                    }
                }
                else if (tokenType == "Last Initial")
                {
                    // The value used in this case is the first letter of the customer's last name
                    IRow Customer = null;
                    Customer = (IRow)order.GetChild("Customer", false);
                    string initial = "";
                    if (Customer != null && (string)Customer["lastName"] != null)
                    {
                        initial = ((string)Customer["lastName"]).Substring(0, 1).ToUpper();
                    }
                    return initial;
                }
                log.LogWarn("Unrecognized \"TokenType\", \"{0}\" defined for SummaryPrintWorker token \"{1}\"", tokenType, token);
                return "";
            }

            private string mName;
            private string mValue;
            private static char[] comma = new char[] { ',' };

            // New ColorEntCommonMkr interfaces take a format string instead of a switch on a service level short
            // for specifyint the style of Lab Order ID to produce.  To support this, we attempt to contruct a format
            // string and a list of parameters that are stored in these variables, to expedite processing that is
            // to occur when GetValue() is called
            private string mFormat;
            /// <summary>
            /// Format arguments; the page slots are filled on each GetValue call.
            /// </summary>
            private object[] mArgs;
            /// <summary>
            /// Argument indices of the page number and count tokens, -1 when the definition does
            /// not use them.
            /// </summary>
            private int mIndexPageNum = -1;
            private int mIndexPageCnt = -1;
            private string mDestination;
        }

        /// <summary>
        /// A destination eligible for a print, with its enabled flag and preference order read from
        /// ProductDestinationProperty.
        /// </summary>
        public class CandidateDestination
        {

            /// <summary>
            /// Preference for a destination with no or an unparsable preference value, so it sorts
            /// after destinations with smaller explicit values.
            /// </summary>
            private const int DefaultPreferredOrder = 100;

            public CandidateDestination()
            {
            }

            /// <summary>
            /// Resets all fields, then reads the destination from the row; it is enabled only with
            /// a row enabled = true, and its preference comes from preferencePropertyName, the
            /// first row winning when several match.
            /// </summary>
            public void Init(IRow row, IRowCollectionBase productDestinationProperties,
                             string preferencePropertyName, string filter, Velneto.RetailPlatform.Logging.LoggingHelper log)
            {
                Destination = null;
                Enabled = false;
                PreferredOrder = DefaultPreferredOrder;

                // Get the destination name of this row from the product destination properties collection
                object dobj = row["destination"];
                // A row without a destination leaves the candidate disabled.
                if (dobj == null || Convert.IsDBNull(dobj))
                {
                    log.LogWarn("NULL destination for ProductDestinationProperty entry matching filter \"{0}\"", filter);
                    return;
                }
                Destination = (string)dobj;
                string destFilter = "'" + EscapeFilterValue(Destination) + "'";

                // Get the enabled value for the destination we're current handling
                string efilt = "propertyname = 'enabled' AND propertyvalue = 'true' AND destination = " + destFilter;
                IRow[] prows = productDestinationProperties.GetRows(true, efilt);
                if (prows == null || prows.Length == 0)
                {
                    return;
                }
                Enabled = true;

                // Get the preference order for the destination we're currently handling
                string prefFilter = "propertyname = '" + preferencePropertyName + "' AND destination = " + destFilter;
                prows = productDestinationProperties.GetRows(true, prefFilter);
                if (prows != null && prows.Length > 0)
                {
                    if (prows.Length > 1)
                    {
                        log.LogWarn("Multiple records in ProductDestinationProperty table match filter criteria \"{0}\"",
                                    prefFilter);
                    }

                    object pobj = null;
                    try
                    {
                        pobj = prows[0]["propertyvalue"];
                        if (pobj == null || Convert.IsDBNull(pobj))
                        {
                            log.LogWarn("Null PropertyValue in ProductDestinationProperty record matching filter \"{0}\"", prefFilter);
                        }
                        else
                        {
                            string pval = (string)pobj;
                            PreferredOrder = int.Parse(pval);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.LogWarn("Exception caught when parsing PropertyValue from ProductDestinationProperty record matching filter \"{0}\" (looking for an integer value): {1}",
                                    prefFilter, ex.ToString());
                    }
                }
            }

            public int PreferredOrder = DefaultPreferredOrder;
            public string Destination;
            public bool Enabled;
        }

        /// <summary>
        /// Pricing line held by value and used to build barcode entries; the one-argument
        /// constructor gives an empty line of the given type with service level -1.
        /// </summary>
        public struct PricingLineItem
        {
            /// <summary>
            /// Line categories for createBarcodeData's filter: Product, Charge and Fee lines are
            /// encoded, Tax and InclusiveTax lines are not.
            /// </summary>
            public enum LineType
            {
                Undefined,
                Product,
                Fee,
                Charge,
                Tax,
                InclusiveTax
            }

            /// <summary>
            /// GetLineItems casts eLineItemSubType values to this enum by number, so the two have
            /// to keep matching values.
            /// </summary>
            public enum SubLineType
            {
                Undefined,
                ProductProper,
                Promotion,
                Charge,
                Creative
            }

            public PricingLineItem( LineType _type )
            {
                type = _type;
                name = "";
                tag = "";
                identifier = "";
                quantity = 0;
                amount = 0;
                sku = "";
                bandPrice = 0;
                solePrice = 0;
                serviceLevel = -1;
                destination = "";
                subType = SubLineType.Undefined;
                usageInfos = null;
            }
            public PricingLineItem(LineType _type, string _name, string _tag, string _identifier, int _quantity, decimal _amount, string _sku,
                                   decimal _bandPrice, decimal _solePrice)
            {
                type = _type;
                name = _name;
                tag = _tag;
                identifier = _identifier;
                quantity = _quantity;
                amount = _amount;
                sku = _sku;
                bandPrice = _bandPrice;
                solePrice = _solePrice;
                serviceLevel = -1;
                destination = "";
                subType = SubLineType.Undefined;
                usageInfos = null;
            }

            public LineType type;
            public string name;
            public string tag;
            public string identifier;
            public int quantity;
            public decimal amount;
            public string sku;
            public decimal bandPrice;
            public decimal solePrice;
            public int serviceLevel;
            public string destination;
            public SubLineType subType;
            public List<UsageInfo> usageInfos;
            public const int INVALID_SERVICE_LEVEL = -1;
        }

        #endregion Private Class
    }
    #endregion Component Implementation
}
