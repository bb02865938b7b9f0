/*
 * Builds the data for an order's tracking, invoice, finishing-instruction and address labels and
 * prints them through a receipt printer bound to the label printer device. Init must run first: it
 * reads the layout settings and wires up the device, the receipt printer, the skip list and the
 * pricing calculator that the print methods use. Each public Print method re-reads the frequently
 * changed settings and loads the order through the business object factory. It fills a Hashtable
 * keyed by layout field names, lets a formatter chain split that table into label-sized tables,
 * and prints each one with a named layout. Per-order state lives in fields, so each print call
 * overwrites what the previous call left. That state includes the Net2Retail flag, the
 * skipped-header count, the line budget and the shared billable data bundle.
 */
using System;
using Velneto.RetailPlatform;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.ZebraLabelPrinters;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace Velneto.DPS.LabelPrinter
{
    /// <summary>
    /// DPS900LabelMaker builds and prints tracking labels, invoice labels, finishing instruction labels
    /// and address labels, and lets the printer produce its self-test label.
    /// </summary>
    public class DPS900LabelMaker : IDPS900LabelMaker, IDisposable
    {
        /// <summary>
        /// Line budget for tracking-label items. GetAdditionalStandardTrackingItems or
        /// GetAdditionalN2RTrackingItems set it to the configured maximum line count.
        /// SetTrackingBarcode then subtracts m_BarcodeLineSpace when the tracking barcode is on, so
        /// those calls must keep that order. Example: 12 maximum lines and a line space of 3 leave
        /// 9. PrintTracking and PrintReceipt hand the current value to the formatters as
        /// RefBundle.MaxTrackItems.
        /// </summary>
        int m_MaxItems;

        /// <summary>
        /// The name of the DPS900 printer's event log.
        /// </summary>
        private string m_EventLogName = "Velneto.DPS.LabelPrinter";

        /// <summary>
        /// The log object used to write trace and event log events.
        /// </summary>
        private LoggingHelper m_Log;

        /// <summary>
        /// The language of the text displayed on the labels.
        /// </summary>
        private string m_Language = "";

        /// <summary>
        /// Prefix for the invoice receipt barcode. GetFreshConfigurationSettings replaces this
        /// initial value from configuration before every print, and ProcessBillableItem copies it
        /// into the billable data bundle for each item.
        /// </summary>
        private string m_RetailerCode = "1111";

        /// <summary>
        /// The business object factory which can build RowCollections with linked IRows and access to the database.
        /// </summary>
        private IBOFactory m_BOFactory;

        /// <summary>
        /// The printer passed to Init. The next three fields hold the same object seen through
        /// optional interfaces, and each is null when the device does not implement that interface.
        /// </summary>
        private IDevice m_iDevice;
        private IDisposable m_iDeviceDispose;
        private IPrintTestLabel m_iLabelTest;
        private DPS900JobTicketBuilder m_BBuilder;
        /// <summary>
        /// Receipt printer wired in Init to the device's receipt-printer interface. PrintLabel,
        /// PrintFinishingLabels and PrintAddress set its language, copies and layout before each
        /// create-and-print pair, so it always carries the settings of the last label printed.
        /// </summary>
        private ReceiptPrinter m_RPrinter;
        private IReceiptPrinterDevice m_iRPDevice;
        /// <summary>
        /// Trace log given to the constructor, or null with the parameterless constructor.
        /// WriteTrace and DWriteTrace write nothing while it is null.
        /// </summary>
        private TraceLog m_tlog;
        /// <summary>
        /// data object used to build labels
        /// </summary>
        public BillableDataBundle bdb = new BillableDataBundle();

        /// <summary>
        /// Is the barcode enabled or disabled.
        ///  true = enabled
        /// false = disabled
        /// </summary>
        private bool m_OrderTotalBarcodeEnabled = true;

        /// <summary>
        /// Enables barcodes on invoice lines. Through IsOrderTotalBarcodeEnabled it also gates the
        /// order total barcode, and ProcessBillableItem and the barcode display rules read it for
        /// each line.
        /// </summary>
        private bool m_IsReceiptBarcodeEnabled = true;

        private bool m_IsUnitPriceEnabled = true;

        private string m_BarcodeType = "Code_128";

        /// <summary>
        /// Invoice grouping mode. The exact value "one" selects the one-item-per-label invoice
        /// layout, a 500-character name width in AttachBillables and the service level text in
        /// ProcessBillableItem. Any other value uses the standard layouts.
        /// </summary>
        private string m_ItemsPerInvoice = "many";

        /// <summary>
        /// Product stage used when billing is loaded from the database. Init sets it from
        /// configuration. AttachBillables can switch it to Ordered, and it then stays Ordered for
        /// later calls on this instance until Init runs again.
        /// </summary>
        private eProductStage m_BillingProductStage = eProductStage.Fulfilled;

        private IMediaSupport m_Ims;

        private bool m_TrackingBarcodeEnabled;

        private bool m_FinishingInstructionsEnabled;

        /// <summary>
        /// Pricing calculator created once in Init. Each order load re-initializes it from a
        /// DatabaseOrderAccessor. The split-receipt code temporarily loads a filtered order into it
        /// and reloads the full order afterwards, so readers see whichever order was loaded last.
        /// </summary>
        private PricingCalculator m_PC = null;

        private DPS900LabelMakerHelper m_LmHelper;
        private bool m_AddressLabelEnabled;
        /// <summary>
        /// Net2Retail flag of the order being processed. GetAllTrackingItems, BuildReceiptHashTable
        /// and GetAddressLabelItems set it. PrintReceipt, AttachBillables and the billable helpers
        /// read it afterwards, so it must be set before they run.
        /// </summary>
        private bool m_IsN2R;
        /// <summary>
        /// Set in BuildReceiptHashTable when the order's Net2RetailAppId attribute starts with
        /// "PN". It is passed to CreatePriceUPC when the order total barcode is built.
        /// </summary>
        private bool m_IsN2RPartner;
        /// <summary>
        /// Read once in Init from the enabler state. It selects the alert invoice layout and
        /// decides whether ProcessCashierWarning fills its two header fields or skips them.
        /// </summary>
        private bool m_IsCashierWarningOn;
        /// <summary>
        /// Set from the order's PaymentMethod in GetAdditionalN2RInvoiceItems.
        /// IsInvoiceWithNoPricing reads it to decide whether an N2R invoice shows prices.
        /// </summary>
        private bool m_bPaidOnline;
        /// <summary>
        /// Number of invoice header rows marked with Skip.token. BuildReceiptHashTable resets it to
        /// 0 and each header builder adds one per skipped field. PrintReceipt passes the count to
        /// the formatter for the N2R and one-item layouts. Example: cashier warning off adds 2 and
        /// a missing payment method adds 1, giving 3.
        /// </summary>
        private int m_HeaderCapital;
        /// <summary>
        /// Product identifiers taken from the subkey names of the SkipProducts configuration
        /// section. PopulateStandardItemsTable leaves out any product whose identifier equals one
        /// of them exactly, including case.
        /// </summary>
        private string[] m_arrSkipProducts;

        // Label layout settings
        private int m_StandardLabelMaxWidth;
        /// <summary>
        /// All layout sizes are read in Init with a default of 1 when the key is missing, and
        /// GetFreshConfigurationSettings does not refresh them. The line counts feed the formatters
        /// and m_MaxItems, and the widths feed truncation and wrapping.
        /// </summary>
        private int m_StdTrackingLabelMaxLines;
        private int m_N2RTrackingLabelMaxLines;
        private int m_StdReceiptLabelMaxLines;
        private int m_N2RReceiptLabelMaxLines;
        private int m_N2RReceiptLabelMaxLinesPlus;
        private int m_StdTextLines;
        private int m_N2RTextLines;
        private int m_N2RTaxLines;
        private int m_BarcodeLineSpace;
        private int m_MaxFinishingLines;
        private int m_MaxFinishingWidth;
        private int m_MaxProductWidth;
        private int m_Code128BarcodeLines;
        private int m_UPCABarcodeLines;
        private int m_EANBarcodeLines;
        private int m_N2RProductTextWidth;
        private int m_StdProductTextWidth;
        /// <summary>
        /// Passed together with m_MaxFinishingWidth to the helper's LineWrapper when finishing
        /// instructions are wrapped into label lines.
        /// </summary>
        private int m_CharsKeep;
        /// <summary>
        /// Limits for the address label. AddToContents wraps each field to m_AddressLabelMaxWidth
        /// and stops adding fields once the running line count would pass m_AddressLabelMaxLines.
        /// </summary>
        private int m_AddressLabelMaxLines;
        private int m_AddressLabelMaxWidth;

        // Special instructions
        private bool m_IncludeTotalOnTracking;
        /// <summary>
        /// When set, PrintReceipt clears m_OrderTotalBarcodeEnabled right after refreshing the
        /// configuration. Invoices then never carry the order total barcode, whatever the barcode
        /// setting says.
        /// </summary>
        private bool m_IgnoreOrderTotalBC;
        /// <summary>
        /// For non-N2R orders, selects the AllItemsWithAmountDue tracking layout in PrintTracking
        /// instead of the standard one.
        /// </summary>
        private bool m_IncludeAllTrackingItems;
        private bool m_AddServiceLevelToInvoiceItems;
        /// <summary>
        /// Copied into RefBundle.BundleItems for the invoice formatter chain in PrintReceipt.
        /// </summary>
        private bool m_BundleInvoiceItems;
        /// <summary>
        /// Puts the translated payment method on the N2R tracking label. When it is off, the
        /// payment row is skipped and counted in m_HeaderCapital.
        /// </summary>
        private bool m_N2RPayMethodOnTracking;
        /// <summary>
        /// Refreshed before every print. It suppresses the not-all-fulfilled notice on N2R
        /// invoices, and for kiosk orders it makes AttachBillables bill at the Ordered stage.
        /// </summary>
        private bool m_bCombineTrackingAndInvoice;

        /// <summary>
        /// Billable item creator chain, built lazily by ProcessBillableItem on first use and kept
        /// for the life of the instance.
        /// </summary>
        private CreateBillableItemBase m_pb;
        /// <summary>
        /// Tracking and invoice formatter chains. They are built on the first print of their kind
        /// and reused by every later call.
        /// </summary>
        private FormatTrackingLabelsBase m_FormatTrackingLabelsCOR;
        private FormatInvoiceLabelsBase m_FormatReceiptLabelsCOR;

        /// <summary>
        /// Only traces the value. The currency used on labels is read from configuration in
        /// GetSpecialTrackingItems and AttachBillables.
        /// </summary>
        public string Currency {
            set {
                string cur = (string)value;
                WriteTrace("Changed Currency ...... deprecated, now reads currency direct." + cur, MsgPrio.Chatty);
            }
        }

        /// <summary>
        /// This setter and the others below only last until the next print call.
        /// GetFreshConfigurationSettings reloads the same fields from configuration at the start of
        /// PrintTracking, PrintReceipt and PrintAddressLabel.
        /// </summary>
        public bool TrackingBarcodeEnabled
        {
            set
            {
                m_TrackingBarcodeEnabled = value;
                WriteTrace("Changed TrackingBarcodeEnabled ..... " + m_TrackingBarcodeEnabled, MsgPrio.Chatty);
            }
        }

        public string BarcodeType
        {
            set
            {
                // The value is overwritten on each configuration refresh by ConvertBarcodeValue,
                // which only produces UPC_A, EAN_13 or Code_128.
                m_BarcodeType = value;
                WriteTrace("Changed BarcodeType ................ " + m_BarcodeType, MsgPrio.Chatty);
            }
        }

        public bool IsUnitPriceEnabled
        {
            set
            {
                m_IsUnitPriceEnabled = value;
                WriteTrace("Changed IsUnitPriceEnabled ................ " + value, MsgPrio.Chatty);
            }
        }

        public bool IsFinishingLabelEnabled
        {
            set
            {
                m_FinishingInstructionsEnabled = value;
                WriteTrace("Changed IsFinishingLabelEnabled ...... " + m_FinishingInstructionsEnabled, MsgPrio.Chatty);
            }
        }

        /// <summary>
        /// The order total barcode is only printed when receipt barcodes are enabled too.
        /// </summary>
        public bool IsOrderTotalBarcodeEnabled
        {
            // Example: with receipt barcodes and the order total barcode both on, the result is
            // true. With receipt barcodes off, it is false whatever the order total setting is.
            get
            {
                return m_IsReceiptBarcodeEnabled && m_OrderTotalBarcodeEnabled;
            }
            set
            {
                // Setting this to true has no effect on the getter while receipt barcodes are
                // disabled.
                m_OrderTotalBarcodeEnabled = value;
                WriteTrace("Changed OrderTotalBarcode ...... " + m_OrderTotalBarcodeEnabled, MsgPrio.Chatty);
            }
        }

        public bool IsReceiptBarcodeEnabled
        {
            set
            {
                m_IsReceiptBarcodeEnabled = value;
                WriteTrace("Changed ReceiptBarcodeEnabled ...... " + m_IsReceiptBarcodeEnabled, MsgPrio.Chatty);
            }
        }

        /// <summary>
        /// Attempt to convert a string value from the config file to the value expected by the ZEBRALP2824 imaging
        /// device.
        /// </summary>
        /// <param name="BCvalue">The barcode value from the configuration settings (usually 0, 1 or 2)</param>
        private void ConvertBarcodeValue(string BCvalue)
        {
            // Maps the configured digit to a barcode type name. Example: "1" gives EAN_13. An
            // unexpected value such as "5" or an empty string falls back to UPC_A and writes an
            // alarm trace. The refresh default "2" gives Code_128.
            switch (BCvalue) {
                case "0":
                    m_BarcodeType = "UPC_A";
                    break;
                case "1":
                    m_BarcodeType = "EAN_13";
                    break;
                case "2":
                    m_BarcodeType = "Code_128";
                    break;
                default:
                    m_BarcodeType = "UPC_A";
                    WriteTrace("Invalid Config BarcodeType ............. " + BCvalue, MsgPrio.Alarm);
                    break;
            }
        }

        /// <summary>
        /// Sets the retailer ID.  The retailer ID is used for the prefix on the invoice receipt barcode.
        /// </summary>
        public string RetailerID
        {
            set
            {
                // The cast is a no-op on a string. GetFreshConfigurationSettings replaces this
                // value on the next print.
                m_RetailerCode = (string)value;
                WriteTrace("Changed RetailerCode ............... " + m_RetailerCode, MsgPrio.Chatty);
            }
        }

        /// <summary>
        /// DPS900LabelMaker... constructor.
        /// </summary>
        public DPS900LabelMaker()
        {
            // The helper gets the same media support object, so its text lookups use the language
            // that SetLanguage and GetCulture set through m_Ims.
            m_Ims = MediaSupport.Instance;
            m_tlog = null;
            m_Log = new LoggingHelper(m_EventLogName);
            m_LmHelper = new DPS900LabelMakerHelper(m_Ims);
        }

        /// <summary>
        /// DPS900LabelMaker... constructor.
        /// </summary>
        public DPS900LabelMaker(TraceLog tLog)
        {
            m_Ims = MediaSupport.Instance;
            m_tlog = tLog;
            m_Log = new LoggingHelper(m_EventLogName);
            m_LmHelper = new DPS900LabelMakerHelper(m_Ims);
            // The helper traces through the same log. The parameterless constructor leaves the
            // helper's TLog unset.
            m_LmHelper.TLog = m_tlog;
        }

        /// <summary>
        ///  Dispose method
        /// </summary>
        public void Dispose()
        {
            //Release the pointers
            m_Log = null;
            // Only these three references are cleared. The device, receipt printer, factory and
            // calculator fields keep theirs.
            m_tlog = null;
            m_Ims = null;
        }

        /// <summary>
        /// Attempts to initialize the DPS900LabelMaker.
        /// Does the following steps:
        /// Initialize BOFactory, ZebraLabelPrinters, and ReceiptPrinter.
        /// 
        /// </summary>
        /// <returns>
        /// true if the initialization is successful, otherwise false.
        /// </returns>
        public bool Init(LP2824 printer)
        {
            // Read once here and not refreshed per print, so a change to this enabler needs
            // another Init before it affects the invoice layout.
            m_IsCashierWarningOn = (EnablerManager.IsDeviceEnabled("TargetEnabler") == true);

            //Label layout configuration
            m_StandardLabelMaxWidth = Cfg.GetInt("DPSLabelService\\TrackingLabel", "StdTrackingLabelMaxWidth", 1);
            // The tracking line counts bound m_MaxItems, and the receipt line counts go to the
            // invoice formatter. A missing key gives a one-line limit.
            m_StdTrackingLabelMaxLines = Cfg.GetInt("DPSLabelService\\TrackingLabel", "StdTrackingLabelMaxLines", 1);
            m_N2RTrackingLabelMaxLines = Cfg.GetInt("DPSLabelService\\TrackingLabel", "N2RTrackingLabelMaxLines", 1);

            m_BarcodeLineSpace = Cfg.GetInt("DPSLabelService\\TrackingLabel", "BarcodeLineSpace", 1);
            m_MaxProductWidth = Cfg.GetInt("DPSLabelService\\TrackingLabel", "MaxProductWidth", 1);

            m_N2RReceiptLabelMaxLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "N2RReceiptLabelMaxLines", 1);
            m_N2RReceiptLabelMaxLinesPlus = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "N2RReceiptLabelMaxLinesPlus", 1);
            m_StdReceiptLabelMaxLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "StdReceiptLabelMaxLines", 1);
            m_N2RTextLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "N2RTextLines", 1);
            m_StdTextLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "StdTextLines", 1);
            m_N2RTaxLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "N2RTaxLines", 1);

            m_Code128BarcodeLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "Code128BarcodeLines", 1);
            m_UPCABarcodeLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "UPCABarcodeLines", 1);
            m_EANBarcodeLines = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "EANBarcodeLines", 1);

            m_N2RProductTextWidth = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "N2RProductTextWidth", 1);
            m_CharsKeep = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "CharsKeep", 1);
            m_StdProductTextWidth = Cfg.GetInt("DPSLabelService\\ReceiptLabel", "StdProductTextWidth", 1);

            m_MaxFinishingLines = Cfg.GetInt("DPSLabelService\\FinishingLabel", "MaxFinishingLines", 1);
            m_MaxFinishingWidth = Cfg.GetInt("DPSLabelService\\FinishingLabel", "MaxFinishingWidth", 1);

            m_AddressLabelMaxLines = Cfg.GetInt("DPSLabelService\\AddressLabel", "AddressMaxLines", 1);
            m_AddressLabelMaxWidth = Cfg.GetInt("DPSLabelService\\AddressLabel", "AddressMaxWidth", 1);

            // Reads the per-print settings now, so PrintConfiguration below traces current values.
            // Each print method reads them again.
            GetFreshConfigurationSettings();

            //Special instructions
            m_ItemsPerInvoice = Cfg.GetString("DPSLabelService\\SpecialInstructions", "ItemsPerInvoice", "many");
            m_IncludeTotalOnTracking = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "IncludeTotalOnTracking", false);
            m_IgnoreOrderTotalBC = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "IgnoreOrderTotalBC", false);
            m_IncludeAllTrackingItems = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "IncludeAllTrackingItems", false);
            m_AddServiceLevelToInvoiceItems = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "AddServiceLevelToInvoiceItems", false);
            m_BundleInvoiceItems = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "BundleInvoiceItems", false);
            string stage = Cfg.GetString("DPSLabelService\\SpecialInstructions", "BillingProductStage", "fulfilled");
            m_N2RPayMethodOnTracking = Cfg.GetBool("DPSLabelService\\SpecialInstructions", "N2RPayMethodOnTracking", false);

            // Only the exact lowercase string "ordered" selects the Ordered stage. "Ordered",
            // "fulfilled" or any other value gives Fulfilled.
            m_BillingProductStage = ((stage == "ordered") ? eProductStage.Ordered : eProductStage.Fulfilled);

            //Print the configuration settings to the trace log.
            PrintConfiguration();

            bool bRv = true;
            //Create/Initialize the ZebraLabelPrinters
            try
            {
                // Casting with as yields null for interfaces the device lacks. PrintTestLabel
                // checks m_iLabelTest for null, while the receipt printer is attached to whatever
                // m_iRPDevice holds.
                m_iDevice = printer;
                m_iDeviceDispose = m_iDevice as IDisposable;
                m_iLabelTest = m_iDevice as IPrintTestLabel;
                m_iRPDevice = m_iDevice as IReceiptPrinterDevice;

                //If Device is down... the Init will fail
                if (!m_iDevice.DeviceHealthy)
                {
                    // An unhealthy device ends Init before the factory, receipt printer, skip list
                    // and pricing calculator are created, so all of them are still unset after
                    // this false result.
                    return false;
                }
            }

            catch
            {
                // Any exception while wiring the device ends Init with false. A null printer
                // argument is one example, since reading DeviceHealthy then throws.
                m_Log.LogErr("Could not find the ZEBRALP2824PRINTERDEVICE in the device manager. Is it enabled ?");
                WriteTrace("Could not find the ZEBRALP2824PRINTERDEVICE in the device manager. Is it enabled ?", MsgPrio.Warning);
                return false;
            }

            //Create the BOFactory used for accessing the database.
            try
            {
                // A factory failure is only logged and Init continues. GetAllTrackingItems,
                // FinishingInstructions, BuildReceiptHashTable and GetAddressLabelItems create the
                // factory again when it is still null.
                m_BOFactory = new BOFactory();
                WriteTrace(" BOFactory built", MsgPrio.Verbose);
            }
            catch (Exception ex)
            {
                string err = "DPS900LabelMaker Class construction failed.";
                WriteTrace(err + " Exception thrown: " + ex.ToString(), MsgPrio.Alarm);
                m_Log.LogErr(err + " Exception thrown: " + ex.ToString());
            }

            try
            {
                //Create the JobTicketBuilder.
                m_BBuilder = new DPS900JobTicketBuilder();

                //Create the ReceiptPrinter and attach it to the label printer device.
                m_RPrinter = new ReceiptPrinter();
                // The receipt printer renders labels through the device's receipt-printer
                // interface. That interface is null here if the device does not provide one.
                m_RPrinter.ReceiptPrinterDevice = m_iRPDevice;
            }
            catch
            {
                m_Log.LogErr("Could not build and initialize the DPS900JobTicketBuilder or Receipt Printer Device.");
                WriteTrace("Could not build and initialize the DPS900JobTicketBuilder or Receipt Printer Device.", MsgPrio.Alarm);
                return false;
            }

            // now get the specific skip products from config.
            try
            {
                // If this read throws, the array stays as it was, null after construction, and
                // only an error is logged.
                m_arrSkipProducts = Cfg.GetSubKeyNames("DPSLabelService\\SkipProducts");
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while getting the list of products to filter out of the tracking label from configuration. {0}", ex.ToString());
            }

            //setup pricing calculator
            if (m_PC == null)
            {
                // Built only when none exists, so repeated Init calls keep the same calculator. It
                // runs in dollars-and-cents mode with two decimal places, prices without tax, and
                // TaxEverything off.
                m_PC = new PricingCalculator();
                m_PC.CurrencyMode = eCurrencyMode.DollarsCents;
                m_PC.DoNotTaxWhenCurrencyModeIsUnits = true;
                m_PC.DecimalPlaces = 2;
                m_PC.PricesIncludeTax = false;
                m_PC.TaxEverything = false;
            }

            // Reaching this point returns true. A factory failure above was only logged.
            return bRv;
        }

        /// <summary>
        /// Reads the configuration values that are refreshed before every label.
        /// </summary>
        private void GetFreshConfigurationSettings()
        {
            //These items are read from the configuration file every time a ticket is printed.
            try
            {
                // These settings can change between labels, so each print method calls this first.
                // Any value set through the public setters is overwritten here.
                string barcodeValue = Cfg.GetString("ReceiptSettings\\BarcodeSetting", "BarcodeFormat", "2");
                m_RetailerCode = Cfg.GetString("ReceiptSettings\\BarcodeSetting", "UCC128_Prefix", "2222");
                m_IsReceiptBarcodeEnabled = Cfg.GetBool("ReceiptSettings\\BarcodeSetting", "EnableBarcodePrint", true);
                m_OrderTotalBarcodeEnabled = Cfg.GetBool("ReceiptSettings\\BarcodeSetting", "OrderTotalBarcode", false);
                m_FinishingInstructionsEnabled = Cfg.GetBool("Net2RetailDisplaySettings\\Settings", "PrintFinishingInstructions", false);
                m_TrackingBarcodeEnabled = Cfg.GetBool("LMSetup\\Settings\\Current", "EnableTrackingLabelBarcode", false);
                m_IsUnitPriceEnabled = Cfg.GetBool("PricingSettingsValues", "PricingEnabled", false);
                m_bCombineTrackingAndInvoice = Cfg.GetBool("DPSRecipeMaker\\Settings", "CombineTrackingAndInvoice", false);
                m_AddressLabelEnabled = Cfg.GetBool("DPSLabelService\\AddressLabel", "Enabled", false);

                // Runs after the reads, so an invalid format only affects m_BarcodeType. If any
                // read above throws, the remaining reads and this conversion are skipped and the
                // earlier values stay.
                ConvertBarcodeValue(barcodeValue);
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while reading in configuration values. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Writes each setting to the trace and changes no state. Nothing is written when no trace
        /// log was given.
        /// </summary>
        private void PrintConfiguration()
        {
            WriteTrace(" StdTrackingLabelMaxWidth .... " + m_StandardLabelMaxWidth, MsgPrio.Chatty);
            WriteTrace(" StdTrackingLabelMaxLines .... " + m_StdTrackingLabelMaxLines, MsgPrio.Chatty);
            WriteTrace(" N2RTrackingLabelMaxLines .... " + m_N2RTrackingLabelMaxLines, MsgPrio.Chatty);
            WriteTrace(" BarcodeLineSpace ............ " + m_BarcodeLineSpace, MsgPrio.Chatty);
            WriteTrace(" MaxProductWidth ............. " + m_MaxProductWidth, MsgPrio.Chatty);
            WriteTrace(" N2RReceiptLabelMaxLines ..... " + m_N2RReceiptLabelMaxLines, MsgPrio.Chatty);
            WriteTrace(" N2RReceiptLabelMaxLinesPlus.. " + m_N2RReceiptLabelMaxLinesPlus, MsgPrio.Chatty);
            WriteTrace(" StdReceiptLabelMaxLines ..... " + m_StdReceiptLabelMaxLines, MsgPrio.Chatty);
            WriteTrace(" N2RTextLines ................ " + m_N2RTextLines, MsgPrio.Chatty);
            WriteTrace(" StdTextLine ................. " + m_StdTextLines, MsgPrio.Chatty);
            WriteTrace(" N2RTaxLines ................. " + m_N2RTaxLines, MsgPrio.Chatty);
            WriteTrace(" Code128BarcodeLines ......... " + m_Code128BarcodeLines, MsgPrio.Chatty);
            WriteTrace(" UPCABarcodeLines ............ " + m_UPCABarcodeLines, MsgPrio.Chatty);
            WriteTrace(" EANBarcodeLines ............. " + m_EANBarcodeLines, MsgPrio.Chatty);
            WriteTrace(" N2RProductTextWidth ......... " + m_N2RProductTextWidth, MsgPrio.Chatty);
            WriteTrace(" StdProductTextWidth ......... " + m_StdProductTextWidth, MsgPrio.Chatty);
            WriteTrace(" CharsKeep ................... " + m_CharsKeep, MsgPrio.Chatty);
            WriteTrace(" MaxFinishingLines ........... " + m_MaxFinishingLines, MsgPrio.Chatty);
            WriteTrace(" MaxFinishingWidth ........... " + m_MaxFinishingWidth, MsgPrio.Chatty);

            WriteTrace(" Retailer prefix ............. " + m_RetailerCode, MsgPrio.Chatty);
            WriteTrace(" ReceiptBarcodeEnabled ....... " + m_IsReceiptBarcodeEnabled, MsgPrio.Chatty);
            WriteTrace(" BarcodeType ................. " + m_BarcodeType, MsgPrio.Chatty);
            WriteTrace(" TrackingBarcodeEnabled ...... " + m_TrackingBarcodeEnabled, MsgPrio.Chatty);
            WriteTrace(" RetailerCode ................ " + m_RetailerCode, MsgPrio.Chatty);
            WriteTrace(" FinishingInstructionsEnabled. " + m_FinishingInstructionsEnabled, MsgPrio.Chatty);
            WriteTrace(" OrderTotalBarcodeEnabled .... " + m_OrderTotalBarcodeEnabled, MsgPrio.Chatty);

            WriteTrace(" ItemsPerInvoice ............. " + m_ItemsPerInvoice, MsgPrio.Chatty);
            WriteTrace(" IncludeTotalOnTracking ...... " + m_IncludeTotalOnTracking, MsgPrio.Chatty);
            WriteTrace(" IgnoreOrderTotalBC .......... " + m_IgnoreOrderTotalBC, MsgPrio.Chatty);
            WriteTrace(" IncludeAllTrackingItems ..... " + m_IncludeAllTrackingItems, MsgPrio.Chatty);
            WriteTrace(" AddServiceLevelToInvoiceItems " + m_AddServiceLevelToInvoiceItems, MsgPrio.Chatty);
            WriteTrace(" BundleInvoiceItems .......... " + m_BundleInvoiceItems, MsgPrio.Chatty);
            WriteTrace(" BillingProductStage ......... " + m_BillingProductStage, MsgPrio.Chatty);
            WriteTrace(" N2RPayMethodOnTracking ...... " + m_N2RPayMethodOnTracking, MsgPrio.Chatty);

            WriteTrace(" AddressLabelEnabled.......... " + m_AddressLabelEnabled, MsgPrio.Chatty);
            WriteTrace(" AddressLabelMaxLines......... " + m_AddressLabelMaxLines, MsgPrio.Chatty);
            WriteTrace(" AddressLabelMaxWidth......... " + m_AddressLabelMaxWidth, MsgPrio.Chatty);
        }

        /// <summary>
        /// Prints a sample tracking label job ticket.  This has no connection to a real order. 
        /// </summary>
        public void PrintTestLabel()
        {
            WriteTrace("PrintTestlabel!!", MsgPrio.Verbose);
            // let the underlying device handle test labels.  This will allow it to begin and end the session reporting.
            if (m_iLabelTest != null)
            {
                // Does nothing when Init has not run or the device lacks the test-label interface.
                m_iLabelTest.PrintTestLabel();
            }
        }

        /// <summary>
        /// Print a tracking label for the given order id.
        /// </summary>
        /// <param name="OrderId">Order id</param>
        /// <param name="error">true if no tracking label could be created</param>
        /// <returns>true if the label was printed, false if not</returns>
        public bool PrintTracking(int OrderId, out bool error)
        {
            // error is set only when the tracking item table could not be built. A formatter or
            // printer failure leaves error false and returns false.
            error = false;
            Hashtable items = null;
            bool isN2R = false;
            bool isOk = false;
            RefBundle rb = new RefBundle();
            
            try
            {
                // Refresh first, so the tracking barcode, finishing and pricing flags used below
                // are current.
                GetFreshConfigurationSettings();

                WriteTrace("Print(Tracking)Label for OrderId " + OrderId.ToString(), MsgPrio.Verbose);

                // Loads the order and sets m_IsN2R and m_MaxItems as side effects. Any failure
                // gives null, which leads to the error branch further down.
                items = GetAllTrackingItems(OrderId, out isN2R , m_StandardLabelMaxWidth);  //isN2R will be set by GetAllTrackingItems
                
                // The bundle carries shared services and limits to the formatter chain. Its
                // MaxTrackItems ends up holding m_MaxItems, the budget computed while the items
                // were built.
                rb.Ims = m_Ims;
                rb.Lmh = m_LmHelper;
                rb.Tlog = m_tlog;
                rb.PriceingOn = m_IsUnitPriceEnabled ;
                rb.MaxTrackWidth = m_MaxProductWidth;
                rb.MaxTrackItems = ( !m_TrackingBarcodeEnabled ? m_StdTrackingLabelMaxLines : m_StdTrackingLabelMaxLines - m_BarcodeLineSpace );
                rb.MaxTrackItems = m_MaxItems;
                // The formatter chain is built once per instance and reused for every tracking
                // label.
                if ( null == m_FormatTrackingLabelsCOR) m_FormatTrackingLabelsCOR = FormatTrackingLabelsBase.Chain();

            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while preparing to print tracking label for order {0}. {1}", OrderId.ToString(), ex.ToString());
            }

            if (items != null)
            {
                 try
                {
            
                    List<Hashtable> labels = null;

                    // N2R orders use the standard tracking format with the N2R layout. Other
                    // orders choose AllItemsWithAmountDue or Standard by IncludeAllTrackingItems
                    // and print with the plain layout.
                    if (isN2R == true)
                    {
                       labels = m_FormatTrackingLabelsCOR.FormatTrackingLabels(items, TickLayout.Standard, rb);
                       if (labels != null)
                       {
                            isOk = PrintLabels(labels, "DPS900JobTicketLayoutN2R");
                        }
                       else
                       {
                           m_tlog.WriteTrace("No N2R labels to print? " + OrderId ,MsgPrio.Alarm);  
                       }
                    }
                    else
                    {
                        if (m_IncludeAllTrackingItems)
                        {
                            labels = m_FormatTrackingLabelsCOR.FormatTrackingLabels(items, TickLayout.AllItemsWithAmountDue, rb);
                            if (labels != null)
                            {
                                isOk = PrintLabels(labels, "DPS900JobTicketLayout");
                            }
                            else
                            {
                                m_tlog.WriteTrace("No N2R labels to print? " + OrderId, MsgPrio.Alarm);
                            }
                        }
                        else
                        {
                            labels = m_FormatTrackingLabelsCOR.FormatTrackingLabels(items, TickLayout.Standard, rb);
                            if (labels != null)
                            {
                                isOk = PrintLabels(labels, "DPS900JobTicketLayout");
                            }
                            else
                            {
                                m_tlog.WriteTrace("No N2R labels to print? " + OrderId, MsgPrio.Alarm);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Log.LogErr("Exception occurred while printing a tracking label for order {0}. {1}", OrderId.ToString(), ex.ToString());
                }

                try{
                    // Finishing labels print for N2R orders when the finishing setting is on, and
                    // for kiosk orders regardless of it. They are attempted even when the tracking
                    // label failed, and their result does not change the return value.
                    if ( ( isN2R && m_FinishingInstructionsEnabled ) || m_LmHelper.IsKioskOrder(OrderId) )
                     {
                        ArrayList finInstructionList = FinishingInstructions(OrderId);

                        //allow for multiple labels with split lists.
                        if (finInstructionList != null)
                        {
                            // The tracking items supply the OrderId and GuestName shown on each
                            // finishing label.
                            PrintFinishingLabels(items, finInstructionList, "DPS900FinishingLayout", 1);
                        }
                    }
                }
                catch (Exception ex)
                {
                      m_Log.LogErr("Exception occurred while printing finishing instructions for order {0}. {1}", OrderId.ToString(), ex.ToString());
                }

                items = null;
            }
            else
            {
                m_Log.LogErr("Could not create a tracking ticket for  order id [" + OrderId.ToString() + "]");
                error = true;
            }
            rb = null;
            return isOk;
        }

        /// <summary>
        /// Print a receipt (invoice) label for the given order id.
        /// </summary>
        /// <param name="OrderId">Order id</param>
        /// <param name="error">true if no receipt label could be created</param>
        /// <returns>true if the last label was printed, false if not</returns>
        public bool PrintReceipt(int OrderId, out bool error)
        {
            error = false;
            Hashtable items = null;
            bool isOk = false;

            WriteTrace("Print(Receipt)Label for OrderId " + OrderId, MsgPrio.Verbose);
            GetFreshConfigurationSettings();
            // Applied after the refresh, because the refresh would otherwise restore the
            // configured value.
            if (m_IgnoreOrderTotalBC)
            {
                m_OrderTotalBarcodeEnabled = false;
            }

            // Sets m_IsN2R and m_HeaderCapital, which the branches below depend on. It returns
            // null if a failure happened before the table existed, or a partly filled table if a
            // later step threw.
            items = BuildReceiptHashTable(OrderId);
            // An empty table aborts without setting error. A null table is reported through error
            // further down.
            if (items != null && items.Count == 0)
            {
                WriteTrace("No Items in the billable items liser ??? - Abort label print. Order ID " + OrderId, MsgPrio.Alarm);
                return false;
            }

            // Same bundle as for tracking, plus the bundling flag used by the invoice formatters.
            RefBundle rb = new RefBundle();
            rb.Ims = m_Ims;
            rb.Lmh = m_LmHelper;
            rb.Tlog = m_tlog;
            rb.MaxTrackWidth = m_MaxProductWidth;
            rb.MaxTrackItems = m_MaxItems;
            rb.BundleItems = m_BundleInvoiceItems;
            rb.PriceingOn = m_IsUnitPriceEnabled;
            if (m_FormatReceiptLabelsCOR == null)
            {
                m_FormatReceiptLabelsCOR = FormatInvoiceLabelsBase.Chain();
            }

            List<Hashtable> labels = null;
            if (items != null)
            {
                if (m_IsN2R)
                {
                    // Without BillableItems, the invoice uses the layout without prices.
                    // GetAdditionalN2RInvoiceItems leaves that key out only when prices are not
                    // included and no billables were found.
                    InvoiceLayout n2rLayout = (items["BillableItems"] != null) ? InvoiceLayout.Net2RetailWithPrices : InvoiceLayout.Net2RetailWithoutPrices;
                    labels = m_FormatReceiptLabelsCOR.FormatRecieptLabels(items, m_HeaderCapital, m_N2RReceiptLabelMaxLines, m_N2RReceiptLabelMaxLinesPlus, n2rLayout, rb);
                    if (labels != null)
                    {
                        for (int i = 0; i < labels.Count; i++)
                        {
                            // The first label uses the N2R layout and every following one the
                            // continuation layout. isOk keeps only the last result.
                            string layout = (i == 0) ? "DPS900ReceiptLayoutN2R" : "DPS900ReceiptLayoutN2Rplus";
                            isOk = PrintLabel(labels[i], layout, 1);
                        }
                    }
                }
                else if (m_ItemsPerInvoice.CompareTo("one") == 0)
                {
                    // Each billable gets its own label, and every label uses the one-item layout
                    // with the header skip count.
                    labels = m_FormatReceiptLabelsCOR.FormatRecieptLabels(items, m_HeaderCapital, m_N2RReceiptLabelMaxLines, m_N2RReceiptLabelMaxLinesPlus, InvoiceLayout.OneItemPerLabel, rb);
                    for (int i = 0; i < labels.Count; i++)
                    {
                        isOk = PrintLabel(labels[i], "DPS900ReceiptLayoutOneItem", 1);
                    }
                }
                else
                {
                    // Standard invoices pass 0 as the skipped-header count and use the standard
                    // line limit for both the first and the following labels.
                    labels = m_FormatReceiptLabelsCOR.FormatRecieptLabels(items, 0, m_StdReceiptLabelMaxLines, m_StdReceiptLabelMaxLines, InvoiceLayout.StandardFull, rb);
                    if (labels != null)
                    {
                        string layout = "";
                        // Precedence: the order total barcode layout wins over the cashier alert
                        // layout, which wins over the plain layout. All labels of one invoice
                        // share the chosen layout.
                        if (IsOrderTotalBarcodeEnabled)
                        {
                            layout = "DPS900ReceiptLayoutTotalOnly";
                        }
                        else if (m_IsCashierWarningOn)
                        {
                            layout = "DPS900ReceiptLayoutAlert";
                        }
                        else
                        {
                            layout = "DPS900ReceiptLayout";
                        }
                        for (int i = 0; i < labels.Count; i++)
                        {
                            isOk = PrintLabel(labels[i], layout, 1);
                        }
                    }
                }
                items = null;
                m_Log.LogInfo("Print Receipt ticket status for id {0} was {1}", OrderId, isOk);
            }
            else
            {
                m_Log.LogErr("Could not create a Receipt ticket for  order id [" + OrderId + "]");
                error = true;
            }
            return isOk;
        }

        /// <summary>
        /// Print a address label for the given order id.
        /// </summary>
        /// <returns>true if the function executes, false if not</returns>
        public bool PrintAddressLabel(int OrderId, out bool error)
        {
            bool bPrintAddress = false;
            error = false;

            Hashtable items = null;

            try
            {
                GetFreshConfigurationSettings();

                // The enabled flag comes from the refresh just above, so a value set through
                // IsAddressLabelEnabled does not survive to this check.
                if (!m_AddressLabelEnabled)
                {
                    WriteTrace("Print address label requested, but printing address labels is not enabled.", MsgPrio.Warning);
                    return false;
                }

                WriteTrace("Print Address Label for OrderId " + OrderId.ToString(), MsgPrio.Verbose);
                // Returns null when the order has no shipping address, a required field is empty
                // or an exception occurs. Nothing is printed then, and false is returned with
                // error still false.
                items = GetAddressLabelItems(OrderId);

                if (items != null)
                {
                    bPrintAddress = PrintAddress(items, "DPS900AddressLabelLayout", 1);
                }

            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while printing an address label for order {0}. {1}", OrderId.ToString(), ex.ToString());
                bPrintAddress = false;
            }
            return bPrintAddress;
        }

        /// <summary>
        /// A value set here is replaced by GetFreshConfigurationSettings at the start of every
        /// print call.
        /// </summary>
        public bool IsAddressLabelEnabled
        {
            get
            {
                return m_AddressLabelEnabled;
            }
            set
            {
                m_AddressLabelEnabled = value;
            }
        }


        /// <summary>
        /// Helper function to print a list of labels
        /// </summary>
        /// <param name="labels">The labels to print.</param>
        /// <param name="layout">The name of the layout used for every label.</param>
        /// <returns>true if the last label was printed.</returns>
        private bool PrintLabels( List<Hashtable> labels , string layout)
        {
            // Prints every label with the same layout and one copy. A failed label does not stop
            // the loop, and only the last label's result is returned. Example: results true,
            // false, true give true.
            bool result = false;

            if ( labels == null || labels.Count <= 0 )
            {
                return false;
            }
            for (int i = 0; i < labels.Count; i++)
            {
                WriteTrace("Print label # " + i +" using "+layout, MsgPrio.Detail);
                result = PrintLabel(labels[i], layout, 1);
            }
            return result;
        }

        /// <summary>
        /// Returns a Hashtable containing the items for the tracking label.
        /// </summary>
        /// <param name="orderId">The id of the order to process.</param>
        /// <param name="isNet2retail">Set to true if the order is a Net2Retail order.</param>
        /// <param name="stdLabelMaxWidth">The maximum width of a line on the label.</param>
        /// <returns>
        /// The Hashtables containing the labels and their values for the tracking label layout.
        /// null on an exception.
        /// </returns>
        private Hashtable GetAllTrackingItems(int orderId, out bool isNet2retail , int stdLabelMaxWidth)
        {

            DatabaseOrderAccessor doa = null;
            IRow order = null;
            Hashtable items = null;
            isNet2retail = false; 
            try
            {
                //Create the BOFactory if it isn't already created.
                if (m_BOFactory == null)
                {
                    m_BOFactory = new BOFactory();
                }

                // Get the order information
                order = (IRow)m_BOFactory.GetBO("Order", orderId, false);
                doa = new DatabaseOrderAccessor();
                // Prices only the products whose service level is not 1, at the Ordered stage. The
                // amount checked in GetSpecialTrackingItems therefore covers only those products.
                List<string> lis = GetProductIds(order, FulfilledOn.APEX_ONLY);
                doa.InitFromOrder(orderId, eProductStage.Ordered, eFilterType.None, lis);
                // m_PC comes from Init, so Init must have run before any print.
                m_PC.InitFromOrder(doa);
               
                // Sets the configured language before any text below is translated.
                SetLanguage();
                
                m_IsN2R = SafeGetBool(order, "Net2Retail", false);
                isNet2retail = m_IsN2R;
                // Adds the fields shared with the invoice, including GuestPhone, which the N2R
                // step reads. If this returns null, the next Add throws and the catch below turns
                // the result into null.
                items = GetStandardLabelItems(orderId, order , stdLabelMaxWidth);

                if (m_IsN2R)
                {
                    GetAdditionalN2RTrackingItems(ref items, order, orderId , m_StandardLabelMaxWidth , true);

                }
                else if (m_ItemsPerInvoice.CompareTo("one") == 0)
                {
                    GetAdditionalStandardTrackingItems(ref items, order, orderId , m_StandardLabelMaxWidth , false );
                }
                else
                {
                    GetAdditionalStandardTrackingItems(ref items, order, orderId , m_StandardLabelMaxWidth , true );
                }
                // The special items and the barcode come last, because SetTrackingBarcode reduces
                // the m_MaxItems value set by the previous step.
                GetSpecialTrackingItems(ref items, order, orderId );
                SetTrackingBarcode(ref items, order, orderId , stdLabelMaxWidth );
            }
            catch (Exception ex)            {
                m_Log.LogErr("Exception occurred while getting the tracking label items. {0}", ex.ToString());
                items = null;
            }
            // The order row is disposed on both the success and the failure path.
            if (order != null)
            {
                order.Dispose();
            }
            return items;
        }

        private void GetAdditionalStandardTrackingItems(ref Hashtable items, IRow order, int orderId , int labelMaxWidth , bool chopItemNames)
        {
            string info = "---";
            // Cut to the label width. A missing number gives an empty string.
            info = SafeGetStringTrim(order, "ExternalOrderNumber", "" , labelMaxWidth);
            items.Add("ExternalOrderNumber", info);
            WriteTrace("Claim Ticket [" + info + "]" ,MsgPrio.Alert );


            /////////////////// Process packages
            m_MaxItems = m_StdTrackingLabelMaxLines;


            Hashtable orderedItems = null;
            try
            {
                // Totals numberOfCopies per translated product name, using
                // FulfilledProductIdentifier to identify each product.
                orderedItems = PopulateStandardItemsTable(orderId, order, "numberOfCopies", "FulfilledProductIdentifier");
            }
            catch
            {
                // Any failure is rethrown as ArgumentNullException. The caller's catch turns that
                // into a null table.
                throw new ArgumentNullException("Exception caught looking for ordered items on oderid " + orderId);
            }

            try
            {
                items.Add("OrderedItemsHash", orderedItems);
            }
            catch
            {
                throw new ArgumentNullException("No items in items list on oderid " + orderId);
            }
            ////////////////////////////////////////////////
        }

        private void GetAdditionalN2RTrackingItems(ref Hashtable items, IRow order, int orderId, int labelMaxWidth, bool chopItemNames)
        {
            string info = "";

            WriteTrace("Net2Retail [" + true + "]", MsgPrio.Alert);

            ////////////////////////Setup N2R Features////////////////////
            m_MaxItems = m_N2RTrackingLabelMaxLines;
            //ExternalOrderNumber
            info = SafeGetStringTrim(order, "ExternalOrderNumber", Skip.token, labelMaxWidth);
            // A missing number or brand is stored as Skip.token, and the payment method placement
            // below tests for it.
            items.Add("ExternalOrderNumber", info);
            //NetBrand
            info = SafeGetStringTrim(order, "NetBrand", Skip.token, labelMaxWidth);
            items.Add("NetBrand", info);

            WriteTrace("m_N2RPayMethodOnTracking [" + m_N2RPayMethodOnTracking + "]", MsgPrio.Alert);
            if (m_N2RPayMethodOnTracking == true)
            {
                info = SafeGetString(order, "PaymentMethod", Skip.token);
                // The order stores the payment method as a text key, and it is translated here
                // before it is placed.
                info = m_Ims.GetTextString(info);

                // Placement rule: if the number or brand is skipped, the payment method takes the
                // freed row. Otherwise, if the guest phone is empty, the phone row is marked
                // Skip.token and the payment method uses it. Otherwise a SmallSpace entry marked
                // Skip.token is added as well.
                if (((string)items["ExternalOrderNumber"] == Skip.token) || ((string)items["NetBrand"] == Skip.token))
                {
                    items.Add("PaymentMethod", info);   //goes after the number and brand names
                }
                else if (((string)items["GuestPhone"] == ""))   //if there is space take it for payment
                {
                    items["GuestPhone"] = Skip.token;
                    items.Add("PaymentMethod", info);   //goes after the number and brand names
                }
                else
                {
                    items.Add("PaymentMethod", info);
                    items.Add("SmallSpace", Skip.token);
                }
            }
            else
            {
                // With the option off, the payment row is skipped and counted in m_HeaderCapital.
                // This method does not reset that count first.
                items.Add("PaymentMethod", Skip.token);
                m_HeaderCapital++;
            }


            /////////////////// Process packages
            Hashtable orderedItems = null;

            try
            {
                orderedItems = PopulateStandardItemsTable(orderId, order, "numberOfCopies", "FulfilledProductIdentifier");
            }
            catch
            {
                throw new ArgumentNullException("Exception caught looking for ordered items on oderid " + orderId);
            }

            try
            {
                items.Add("OrderedItemsHash", orderedItems);
            }
            catch
            {
                throw new ArgumentNullException("No items in items list on oderid " + orderId);
            }
            ////////////////////////////////////////////////
        }

        private void GetSpecialTrackingItems(ref Hashtable items, IRow order, int orderId )
        {
            decimal totalAmountDue = 0;

            try
            {
                // IsPriceIncluded fills totalAmountDue from the calculator loaded in
                // GetAllTrackingItems. The total line is added only when prices are included and
                // IncludeTotalOnTracking is set.
                if (m_LmHelper.IsPriceIncluded(m_PC, orderId, ref totalAmountDue) == true)
                {
                    if (m_IncludeTotalOnTracking == true)
                    {
                        // The translated total caption is followed by the amount formatted for the
                        // configured currency name.
                        string currency = Cfg.GetString("PricingSettingsValues", "Currency", "dollars");
                        string due = m_LmHelper.GetTranslatedText("FormHealthChecks.Total", 29, false);
                        due = due + " " + PricingHelper.FormatAmount(totalAmountDue, currency, "FormatString");
                        items.Add("TotalAmountDue", due);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while getting specail tracking label items for order {0}. {1}", orderId.ToString(), ex.ToString());
            }
        }

        private void SetTrackingBarcode(ref Hashtable items, IRow order, int orderId, int labelMaxWidth)
        {
            string info = "";

            try
            {
                // The order number is cut to the label width. A missing number becomes "error",
                // the same placeholder used for the OrderId field.
                info = SafeGetStringTrim(order, "ordernumber", "", labelMaxWidth);
                if (info == "")
                {
                    info = "error";
                }
                int qty = info.Length;
                string t_num = info;
                string t_qty = qty.ToString();
                if (m_TrackingBarcodeEnabled == true)
                {
                    // The barcode value is the digit count padded with zeros, followed by the
                    // number itself. Example: "12345" has 5 characters, so "5".PadRight(5,'0')
                    // gives "50000" and the value is "5000012345". PadRight leaves the count
                    // unchanged when its width is not larger. A negative width throws, and the
                    // catch below logs it without adding the key.
                    t_qty = t_qty.PadRight(10 - t_num.Length, '0');
                    t_qty += t_num;
                    items.Add("OrderNumberBarcode", t_qty);
                    // Reserves the barcode rows in the line budget. This must follow the step that
                    // set m_MaxItems.
                    m_MaxItems -= m_BarcodeLineSpace;
                    DWriteTrace("tracking bc on: BarcodeLineSpace set to [" + m_BarcodeLineSpace + "] MaxItems is now " + m_MaxItems, MsgPrio.Alert);
                }
                else
                {
                    DWriteTrace("Tracking bc off", MsgPrio.Alert);
                    // An empty value is stored, so the layout always finds the key.
                    items.Add("OrderNumberBarcode", "");
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while setting the tracking barcode for order {0}. {1}", orderId.ToString(), ex.ToString());
            }
        }

        /// <summary>
        /// Builds a Hashtable containing all the items common to both Tracking and Invoice labels.
        /// </summary>
        /// <param name="orderId">Orderd if of the entry in the BO Database.</param>
        /// <param name="order">An IRow describing the order.</param>
        /// <returns>Hashtable containing all the items common to both Tracking and Invoice labels.</returns>
        private Hashtable GetStandardLabelItems(int orderId, IRow order , int labelMaxWidth )
        {

            Hashtable items = new Hashtable();
            IRow customer = null;
            DateTime orderDate;

            string pickupTime = "";
            string processPackage = "";
            string serviceLevel = "";
            string inputSource = "";

            DWriteTrace("using m_StdTrackingLabelMaxWidth " + labelMaxWidth, MsgPrio.Chatty);

            ///////////////Setup all the non N2R features////////////////////
            try
            {
                //Check parameters
                WriteTrace("Serching for order ID " + orderId, MsgPrio.Alert);

                // A null order aborts into the catch, and the method then returns null.
                if (order == null)
                {
                    throw new ArgumentNullException("Cannot find order information for order id " + orderId);
                }

                try
                {
                    // A missing customer leaves customer null. The SafeGet calls below then return
                    // their defaults, so the names and phone become empty strings.
                    customer = (IRow)order.GetChild("customer");
                    DWriteTrace("Got Customer: " + customer["lastName"], MsgPrio.Alert);
                }
                catch
                {
                    WriteTrace("No Customer information.", MsgPrio.Alert);
                }
                try
                {
                    WriteTrace("Got OrderNumber: " + order["ordernumber"], MsgPrio.Alert);
                }
                catch
                {
                    WriteTrace("Failed to get OrderNumber.", MsgPrio.Alarm);
                }

                /* id and anum */
                string number = "";
                number = SafeGetStringTrim(order, "ordernumber", "" , labelMaxWidth);
                if (number == "")
                {
                    number = "error";
                }
                string num = number;
                // OrderId holds the translated caption, a space and the number, for example
                // "<caption> 48213".
                string id = m_Ims.GetTextString("FormPreviewOrder.lblOrderNumber");
                items.Add("OrderId", id + " " + num);
                /* End id and anum */

                WriteTrace("MaxItems init to [" + m_MaxItems + "]" ,MsgPrio.Alert );
                /////////////////////////////////////
                WriteTrace("OrderId = " + num, MsgPrio.Alert);

                string sort = "";
                string lName = SafeGetString(customer, "lastName", "");   
                string fName = SafeGetString(customer, "firstName", ""); 
                try
                {
                    // SortName is the sanitized last name in upper case, or empty if sanitizing
                    // throws.
                    sort = m_LmHelper.Sanitize(lName);
                }
                catch
                {
                    sort = "";
                }

                try
                {
                    items.Add("SortName", sort.ToUpper());
                }
                catch
                {
                    items.Add("SortName", m_Ims.GetTextString("Label.Printer.None_12charMax"));
                }
                string temp = "";

                // GuestName joins the last and first names with a semicolon and is cut to the
                // label width before sanitizing. Example: "Miller" and "Anna" give "Miller;Anna",
                // which a width of 8 cuts to "Miller;A". When both names are empty, the field is
                // an empty string.
                if ( lName.Length + fName.Length > 0)   //One or both exist
                {
                    temp = lName + ";" + fName;
                    if ( temp.Length > labelMaxWidth)
                    {
                        temp = temp.Substring(0, labelMaxWidth);
                    }
                    temp = m_LmHelper.Sanitize(temp);
                }
                
                items.Add("GuestName", temp);

                // The phone is cut to the label width before sanitizing.
                // GetAdditionalN2RTrackingItems may later replace an empty phone with Skip.token
                // to make room for the payment method.
                string copyPh = SafeGetStringTrim(customer, "phone1", "", labelMaxWidth);
                //validate phone #
                try
                {
                    items.Add("GuestPhone", m_LmHelper.Sanitize(copyPh));
                }
                catch
                {
                    items.Add("GuestPhone", "");
                }
                items.Add("OrderTag", m_Ims.GetTextString("Label.Printer.OrderDate_12charMax"));


                //Create order date
                try
                {
                    // A missing or non-DateTime created value falls back to the current time.
                    orderDate = (DateTime)order["created"];
                }
                catch
                {
                    orderDate = DateTime.Now;
                }

                // GetCulture also sets m_Language, which PrintLabel passes to the receipt printer,
                // so it must run before printing.
                string cul = GetCulture();
                string toStr = m_LmHelper.I18Ndate(orderDate, cul);
                // The culture code travels in the table under !_culture alongside the layout
                // fields.
                items.Add("!_culture", cul);
                try
                {
                    items.Add("OrderDate", toStr);
                }
                catch
                {
                    items.Add("OrderDate", "00:00 00 0/0/00");
                }
                
                // Fills the pickup time, process package, service level and input source texts
                // from the order and configuration.
                FetchAOMProperties(order, ref pickupTime, ref processPackage, ref serviceLevel, ref inputSource);
               
                string os = OrderSource(orderId.ToString());
                WriteTrace("OrderSource is [" + os + "]", MsgPrio.Alert);
                // InputSource becomes the configured input source text, a comma and the order
                // source. It is then passed to the helper's Truncate with the negated label width.
                inputSource = inputSource + ", " + OrderSource(orderId.ToString());

                inputSource = m_LmHelper.Truncate(inputSource, -labelMaxWidth, false);

                // A pickup time replaces the translated order-info caption in the block header.
                if (pickupTime == "")
                {
                    items.Add("OrderBlockHeader", m_Ims.GetTextString("Label.Printer.OrderInfo_24charMax"));
                }
                else
                {
                    items.Add("OrderBlockHeader", pickupTime);
                }
                items.Add("ProcessPackage", processPackage);
                items.Add("ServiceLevel", serviceLevel);
                items.Add("InputSource", inputSource);
                
                try
                {
                    WriteTrace("format Items later.", MsgPrio.Alert);

                }
                catch
                {
                    WriteTrace("Failed on Item", MsgPrio.Warning);
                }

                orderDate = DateTime.Now;
                // CurrentDate is the print-date caption followed by the current time, formatted by
                // DateTime.ToString for the thread's culture.
                items.Add("CurrentDate", m_Ims.GetTextString("Label.Printer.PrintDate_12charMax") + orderDate.ToString());

            }
            catch (Exception ex)
            {
                items = new Hashtable();
                m_Log.LogErr("Exception thrown in buildTrackingHashTable: {0}", ex.ToString());
                WriteTrace("Exception thrown in buildTrackingHashTable: " + ex.ToString(), MsgPrio.Alarm);

                items.Add("OrderNumber", "0");
                items.Add("SortName", "");
                items.Add("GuestName", "OrderID " + orderId.ToString() + m_Ims.GetTextString(" Common.Error"));
                items.Add("GuestPhone", m_Ims.GetTextString("Common.Error"));
                items = null;
            }
            //////////nonN2r end
            return items;
        }

        /// <summary>
        /// Any exception from the lookup or the unboxing cast yields the default. That covers a
        /// null row, a missing column and a DBNull value.
        /// </summary>
        private bool SafeGetBool(IRow row, string itemToFetch, bool defaultbool)
        {
            bool info = defaultbool;
            try
            {
                info = (bool)row[itemToFetch];
            }
            catch
            {
                return defaultbool;
            }

            return info;
        }

        /// <summary>
        /// Works like SafeGetBool for int. Unboxing needs an exact boxed int, so a stored short or
        /// long also gives the default.
        /// </summary>
        private int SafeGetInt(IRow row, string itemToFetch, int defaulrint)
        {
            int info = defaulrint;
            try
            {
                info = (int)row[itemToFetch];
            }
            catch
            {
                return defaulrint;
            }

            return info;
        }

        /// <summary>
        /// Returns at most maxChars characters. Example: "ABCDEFGHIJ" with maxChars 6 gives
        /// "ABCDEF". A null row, a null value or a non-string value gives the default, which is
        /// returned uncut. A negative maxChars makes Substring throw out of this method.
        /// </summary>
        private string SafeGetStringTrim(IRow row, string itemToFetch, string defaultstring, int maxChars)
        {
            string info = defaultstring;
            try
            {
                info = (string)row[itemToFetch];
            }
            catch
            {
                return defaultstring;
            }
            if (info == null)
            {
                return defaultstring;
            }
            if (info.Length > maxChars)
            {
                info = info.Substring( 0, maxChars);
            }

            return info;
        }


        /// <summary>
        /// Adds the field to ht and returns 1 when it is missing, so callers can count skipped
        /// header rows; otherwise it returns 0. A present value is stored as is, or replaced by
        /// substituteString when one is given. Example: NetPartnerParentOrderID stores the
        /// translated split-order text instead of the id. Add throws if ht already holds the field.
        /// </summary>
        public int SafeProcessString( IRow order ,String field , String substituteString , Hashtable ht )
        {
            int i = 0;

            string temp = SafeGetString(order, field, Skip.token);
            WriteTrace(field + " " + temp ,MsgPrio.Alert );
            if (temp == Skip.token)
            {
                i = 1;
                ht.Add(field, Skip.token);
                WriteTrace("Skip " + field, MsgPrio.Alert);
            }
            else
            {
                if ( substituteString == null )
                {
                    ht.Add(field, temp);
                    WriteTrace(field + " untranslated as " + temp, MsgPrio.Alert);
                }
                else
                {
                    ht.Add(field, substituteString);
                    WriteTrace(field + " translated to " + substituteString, MsgPrio.Alert);
                }
            }
            return i;
        }


        /// <summary>
        /// Same as SafeGetStringTrim without the length limit. Callers pass null as the default
        /// when they need to tell a missing value from an empty one.
        /// </summary>
        private string SafeGetString(IRow row, string itemToFetch, string defaultstring)
        {
            string info = defaultstring;
            try
            {
                info = (string)row[itemToFetch];
            }
            catch
            {
                return defaultstring;
            }
            if (info == null)
            {
                return defaultstring;
            }
            return info;
        }


        /// <summary>
        /// Reads the pickup time, process package, service level and input source of the order.
        /// </summary>
        /// <param name="order">The order row.</param>
        /// <param name="pickupTime">The localized promised pickup time, or empty.</param>
        /// <param name="processPackage">The translated process package.</param>
        /// <param name="serviceLevel">The translated priority level.</param>
        /// <param name="inputSource">The translated input source.</param>
        private void FetchAOMProperties(IRow order, ref string pickupTime, ref string processPackage, ref string serviceLevel, ref string inputSource)
        {

            // Starts empty, so promised times that are disabled, missing or not after 1970 all
            // leave the pickup time blank.
            pickupTime = "";
            string val;
            int nPP = 0, nSL = 0, nIS = 0;

            //Read the settings from the configuration manager
            bool enablePromisedTime = Cfg.GetBool("LMSetup\\Settings\\Current", "EnablePromisedTime");


            //time1
            if (enablePromisedTime == true)
            {
                try
                {
                    // The pickup time is shown only when time1 is after 1970-01-01. Earlier
                    // values, a missing value or a formatting failure give an empty string, and
                    // GetStandardLabelItems then uses the header caption instead.
                    DateTime p_time2 = (DateTime)order["time1"];
                    DateTime pu_time2 = new DateTime(1970, 1, 1);

                    if (p_time2 <= pu_time2)
                    {
                        pickupTime = "";
                        WriteTrace("This order does not require a pickup time.", MsgPrio.Detail);
                    }
                    else
                    {

                        string cul = GetCulture();
                        try
                        {
                            pickupTime = m_LmHelper.I18Ndate(p_time2, cul);
                        }
                        catch
                        {
                            pickupTime = "";
                        }
                    }
                }
                catch
                {
                    WriteTrace("time1 value is null!", MsgPrio.Warning);
                    pickupTime = "";
                }
            }

            try
            {
                // Each id stays 0 when it is missing or not an int, and 0 is then looked up like
                // any other key.
                nPP = (int)order["picturepackageid"];
            }
            catch
            {
            }

            try
            {
                nSL = (int)order["prioritylevel"];
            }
            catch
            {
            }

            try
            {
                nIS = (int)order["inputsource"];
            }
            catch
            {
            }

            processPackage = "";
            // Configuration maps the id to a text key. Example: prioritylevel 2 reads key "2"
            // under PriorityLevel and translates the key found there. The default "none" gives an
            // empty string.
            val = Cfg.GetString("DPSLabelService\\ProcessPackage", nPP.ToString(), "none");
            if (val != "none")
            {
                processPackage = m_Ims.GetTextString(val);
            }
            WriteTrace("processPackage value = " + nPP + " = " + processPackage, MsgPrio.Warning);

            serviceLevel = "";
            val = Cfg.GetString("DPSLabelService\\PriorityLevel", nSL.ToString(), "none");
            if (val != "none")
            {
                serviceLevel = m_Ims.GetTextString(val);
            }
            WriteTrace("ServiceLevel value = " + nSL + " = " + serviceLevel, MsgPrio.Warning);

            inputSource = "";
            val = Cfg.GetString("DPSLabelService\\InputSource", nIS.ToString(), "none");
            if (val != "none")
            {
                inputSource = m_Ims.GetTextString(val);
            }
            WriteTrace("InputSource value = " + nIS + " = " + inputSource, MsgPrio.Warning);

            return;
        }

        /// <summary>
        /// Sets the current language to the language set in configuration.
        /// </summary>
        private void SetLanguage()
        {
            // Falls back to the language already set on the media support, so a missing key leaves
            // the language unchanged.
            string lang = Cfg.GetString("Localization\\Language", "Current Language", m_Ims.CurrentLanguage);

            WriteTrace("read language: " + lang, MsgPrio.Verbose);
            m_Ims.CurrentLanguage = lang;
        }

        /// <summary>
        /// Escapes the double quotes in the given string.
        /// </summary>
        /// <param name="goomer">The string to escape.</param>
        /// <returns>The escaped string, or "" for null.</returns>
        private string SanitizeOld( string goomer )
        {
            string sSan = "";
            try
            {
                if ( goomer != null )
                {
                    // Example: the input 8" frame becomes 8\" frame. A null input returns an empty
                    // string, and if the replace throws, the input is returned unchanged.
                    sSan = Regex.Replace( goomer, @"""", "\\\"" );
                    return sSan;
                }
                else return "";
            }
            catch ( Exception ex )
            {
                WriteTrace("Sanitize failed: " + ex.ToString(), MsgPrio.Warning);
                return goomer;
            }
        }

        public string GetCulture()
        {
            string info = "";
            
            //need to set the current language to the one in the config as this is not reset on each order
            m_Language = Cfg.GetString("Localization\\Language", "Current Language", "Language Not Set");
            // The language read here is also kept in m_Language, which PrintLabel,
            // PrintFinishingLabels and PrintAddress give to the receipt printer.
            m_Ims.CurrentLanguage = m_Language;
            
            // The culture code is looked up under the language's own section. Example: language
            // French reads CultureCode under Languages\French. A missing key, including for the
            // "Language Not Set" default, gives en-US.
            info = Cfg.GetString("Languages\\" + m_Language, "CultureCode", "en-US");

            WriteTrace("Current language is [" + m_Language + "], culture set to [" + info + "]", MsgPrio.Chatty);
            return info;
        }

        /// <summary>
        /// Returns the translated name of the client or slot the order came from.
        /// </summary>
        /// <param name="orderid">The order id.</param>
        /// <returns>The order source, or " " if it could not be determined.</returns>
        public static string OrderSource(string orderid)
        {
            // Static: it finds the order's slot and database through MultiheadHelper and loads the
            // order with its own factory, apart from m_BOFactory. Precedence: a non-empty
            // originatingclient is translated. Otherwise slot 0 or the DPS slot gives the APEX
            // text, a Net2Retail order the N2R text, and any other order the kiosk text with the
            // slot number. Any exception leaves " ".
            string source = " ";
            try
            {
                uint slot;
                string slotName;
                MultiheadHelper.GetSlotInfoFromBoId(int.Parse(orderid), out slot, out slotName);
                IBOFactory factory = new BOFactory(MultiheadHelper.GetDatabaseName(slot));
                IRow order = (IRow)factory.GetBO("Order", int.Parse(orderid));

                if (order["originatingclient"] != null && order["originatingclient"].ToString().Length > 0)
                {
                    source = MediaSupport.Instance.GetTextString(order["originatingclient"].ToString());
                }
                else if (MultiheadHelper.DPSSlot == slot || slot == 0)
                {
                    source = MediaSupport.Instance.GetTextString("APEX");
                }
                else if ((bool)order["Net2Retail"])
                {
                    source = MediaSupport.Instance.GetTextString("OrderDetails.Net2RetailOrder");
                }
                else
                {
                    source = MediaSupport.Instance.GetTextStringSubst("OrderDetails.KioskOrder", new string[] { slot.ToString() });
                }
            }
            catch (Exception)
            {
            }
            return source;
        }

        private Hashtable PopulateStandardItemsTable(int orderId, IRow order , string quantity , string ordered_or_fulfilled )   
        {
            string lookup = "";
            string uikey = "";
            Hashtable hashtable = new Hashtable();
            DWriteTrace("PopulateItemsTable", MsgPrio.Detail);

            // Product info is fetched before the try. The finally disposes it once the loop has
            // finished or failed.
            IRowCollection productInfoCollection = (IRowCollection)m_BOFactory.GetBO("ProductInfoCollection");

            try
            {
                IRowCollection productCollection = (IRowCollection)order.GetChild("ProductCollection");
                IRow[] psRows = productCollection.GetRows(true);
                DWriteTrace("ProductCollection for [" + ordered_or_fulfilled + "] has " + psRows.Length + " products.", MsgPrio.Detail);
                
                foreach (IRow psRow in psRows)
                {

                    string target = SafeGetString(psRow, ordered_or_fulfilled, "");

                    //Do Not translate this ID or else it will look-up the pretty-named instead
                    DWriteTrace("found [" + ordered_or_fulfilled + "] : " + target, MsgPrio.Detail);

                    if (target == null)
                    {
                        WriteTrace("productId is null - skip ", MsgPrio.Detail);
                    }
                    else
                    {
                        // 
                        // skip products that we do not want to print on labels, like the order summary page.
                        //
                        bool skip = false;
                        // Any identifier containing OrderSummary, in any case, is skipped, in
                        // addition to the exact-match configured list.
                        if (Regex.IsMatch(target, @"OrderSummary", RegexOptions.IgnoreCase))
                        {
                            skip = true;
                        }

                        // Needs m_arrSkipProducts from Init. A null array makes this loop throw
                        // into the catch below, which then returns the table built so far.
                        foreach( string s in m_arrSkipProducts)
                        {
                            if (target.Equals(s))
                            {
                                DWriteTrace("Skip this one: " + target, MsgPrio.Warning);
                                skip = true;
                                break;
                            }
                        }

                        if (!skip)
                        {
                            
                            //Lookup the actual product in the productInfoCollection.
                            IRow[] pifRow = productInfoCollection.GetRows(true, "productIdentifier='" + target.Replace("'", "''") + "'");
                            
                            // Single quotes in the id are doubled for the filter above, so O'Neil
                            // becomes O''Neil. Products with no matching product info row are left
                            // off the label.
                            if (pifRow.Length > 0)
                            {
                                //Ordered an apropriate modifier and translate it
                                m_LmHelper.GetModifier(psRow, ref target);

                                // GetModifier may replace target with a modifier key. When
                                // GetTextString returns the lookup key unchanged, it counts as not
                                // found and the product name helper's key is tried instead.
                                lookup = m_Ims.GetMetricOrEnglishKey(target);
                                uikey = m_Ims.GetTextString(lookup);

                                if (uikey.Equals(lookup))
                                {
                                    WriteTrace("productIdentifier: " + target + " not found in text db, try uiname", MsgPrio.Detail);
                                    lookup = new ProductNameHelper().ProductMetricNameKey(target);
                                    uikey = m_Ims.GetTextString(lookup);
                                }

                                WriteTrace("Ordered Translated productIdentifier: " + target, MsgPrio.Detail);

                                // Quantities are summed per translated name, so rows whose
                                // products share a display name merge. Example: copies 2 and 3
                                // under one name store 5.
                                if (hashtable.ContainsKey(uikey))
                                {
                                    int oQty = (int)hashtable[uikey] + (int)psRow[quantity];
                                    hashtable[uikey] = oQty;
                                }
                                else
                                {
                                    WriteTrace("Add new Key: [" + lookup + "] Fixed UIName: [" + uikey + "]", MsgPrio.Detail);
                                    hashtable.Add(uikey, (int)psRow[quantity]);
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                m_Log.LogErr("Exception thrown in PopulateItemsTable: {0}", ex.ToString());
            }

            finally
            {
                if (productInfoCollection != null)
                {
                    productInfoCollection.Dispose();
                }
            }
            return hashtable;
        }


        /// <summary>
        /// Prepares and formats the label using the layout described in the configuration and the given
        /// items and prints the label if possible.
        /// </summary>
        /// <param name="ht">Hashtable containing the items values to be written to the labels.</param>
        /// <param name="layout">The name of the section in configuration containing the layout of the label.</param>
        /// <param name="copies">The number of copies of the label.</param>
        /// <returns>true if the label was printed.</returns>
        private bool PrintLabel(Hashtable ht, string layout, int copies)
        {
            bool isSuccessfullyCreated = false;
            try
            {
                // Language, copies and layout are set on the shared receipt printer before each
                // label, because the finishing and address printers change them too. The layout
                // name selects the configuration section that places the table's keys on the
                // label.
                m_RPrinter.Language = m_Language;
                m_RPrinter.Copies = copies;
                m_RPrinter.ReceiptLayoutDataStore = layout;
                WriteTrace("Print: Create Label Receipt using layout: " + layout, MsgPrio.Detail);
                // CreateReceipt fills the layout from ht and must succeed before PrintReceipt
                // sends the label. True is returned only when both succeed.
                if (m_RPrinter.CreateReceipt(ht))
                {
                    WriteTrace("Create Label Receipt returned true", MsgPrio.Detail);
              
                    if (m_RPrinter.PrintReceipt())
                    {
                        WriteTrace("Print Label Receipt returned true.", MsgPrio.Detail);
                        isSuccessfullyCreated = true;
                    }
                    else
                    {
                        WriteTrace("There was a problem printing.", MsgPrio.Alarm);
                        m_Log.LogErr("There was a problem printing for this Order");

                    }
                }
                else
                {
                    WriteTrace("There was a problem with Create Label Receipt.", MsgPrio.Alarm);
                    m_Log.LogErr("There was a problem with Create Label Receipt for Order");
                    isSuccessfullyCreated = false;
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while printing a label. {0}", ex.ToString());
                isSuccessfullyCreated = false;
            }
            WriteTrace("Print Label: exit", MsgPrio.Detail);
            return isSuccessfullyCreated;
        }

        /// <summary>
        /// Prepares and formats the label using the layout described in the configuration and the given
        /// items and prints the label if possible.
        /// </summary>
        /// <param name="orderDetails">Original collection</param>
        /// <param name="labels">Lists of instructions, one per label; the first entry of each is the product name.</param>
        /// <param name="layout">The name of the section in configuration containing the layout of the label.</param>
        /// <param name="copies">The number of copies of the label.</param>
        /// <returns>true if the label was printed.</returns>
        private bool PrintFinishingLabels(Hashtable orderDetails, ArrayList labels, string layout, int copies)
        {
            bool success = true;
            try
            {
                // The printer settings are set once for all finishing labels of the order. Each
                // label is then built and printed in turn, and the loop goes on after a failure.
                m_RPrinter.Language = m_Language;
                m_RPrinter.Copies = copies;
                m_RPrinter.ReceiptLayoutDataStore = layout;
                WriteTrace("Enter create Finishing Labels using layout: " + layout, MsgPrio.Detail);
                WriteTrace("- total labels to print " + labels.Count, MsgPrio.Detail);
                for (int i = 0; i < labels.Count; i++)
                {
                    String fiBlockHead = m_Ims.GetTextString("Label.Printer.FinishingInstructions_24charMax");
                    ArrayList outItem = (ArrayList)labels[i];

                    string pageSep = m_Ims.GetTextString("Label.Printer.1of2.2of2");
                    DWriteTrace("Setup finishing label " + i + " of " + labels.Count, MsgPrio.Detail);
                    DWriteTrace("- has " + (outItem.Count - 1) + " instructions", MsgPrio.Detail);

                    ArrayList newInstructions = new ArrayList();
                    int j;
                    for (j = 1; j < outItem.Count; j++)
                    {
                        newInstructions.Add(outItem[j]);
                    }


                    Hashtable rb = new Hashtable();
                    rb.Add("OrderId", orderDetails["OrderId"]);
                    rb.Add("GuestName", orderDetails["GuestName"]);
                    // PageCount reads like "2 <separator> 3" for the second of three labels. The
                    // count spans the finishing labels of all products in the order.
                    rb.Add("PageCount", (i + 1).ToString() + " " + pageSep + " " + labels.Count.ToString());
                    rb.Add("FinishingProduct", outItem[0]);
                    rb.Add("Instructions", newInstructions);
                    rb.Add("FinishingBlockHeader", fiBlockHead);
                    // LineFeeds gives the number of lines this label is short of
                    // m_MaxFinishingLines. Example: a maximum of 3 and 1 instruction give 2. A
                    // full label gets no LineFeeds key.
                    if (newInstructions.Count < m_MaxFinishingLines)
                    {
                        rb.Add("LineFeeds", (m_MaxFinishingLines - newInstructions.Count));
                    }

                    if (m_RPrinter.CreateReceipt(rb))
                    {
                        DWriteTrace("Created Finishing Label contents.", MsgPrio.Detail);
                        if (m_RPrinter.PrintReceipt())
                        {
                            WriteTrace("Print Finishing Label returned true.", MsgPrio.Detail);
                            success = true;
                        }
                        else
                        {
                            WriteTrace("There was a problem printing the Finishing Label. ", MsgPrio.Alarm);
                            m_Log.LogErr("There was a problem printing the Finishing Label for this Order");
                        }
                    }
                    else
                    {
                        WriteTrace("There was a problem with Create Label Receipt.", MsgPrio.Alarm);
                        m_Log.LogErr("There was a problem with Create Label Receipt for Order");
                        success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while printing finishing instruction labels. {0}", ex.ToString());
                success = false;
            }
            DWriteTrace("Finishing Label: exit", MsgPrio.Detail);


            return success;
        }

        /// <summary>
        /// Builds the lists of finishing instructions for the products of the order.
        /// Each list holds the product name followed by the instruction lines of one label.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns>The lists of instructions, or null if there are none.</returns>
        private ArrayList FinishingInstructions(int orderId)
        {
            ArrayList labels = null;
            IRow order = null;

            // Rebuilds the factory when Init could not create it.
            if (m_BOFactory == null)
            {
                DWriteTrace("m_BOFactory is null. rebuilding it!!", MsgPrio.Alarm);
                m_BOFactory = new BOFactory();
            }

            try
            {
                order = (IRow)m_BOFactory.GetBO("Order", orderId, false);
                IRowCollection productCollection = (IRowCollection)order.GetChild("ProductCollection");
                IRow[] productRows = productCollection.GetRows(true);

                foreach (IRow productRow in productRows)
                {
                    string productId = null;
                    string factoryId = SafeGetString(productRow, "factoryid", " ");
                    try
                    {
                        // Products whose FulfilledProductIdentifier is missing or not a string are
                        // skipped.
                        productId = (string)productRow["FulfilledProductIdentifier"];
                    }
                    catch
                    {
                    }

                    if (productId != null)
                    {
                        WriteTrace("FactoryId: " + factoryId, MsgPrio.Debug);
                        string textKey = "";
                        // GetModifier can supply the text key. Otherwise the metric or English key
                        // of the product id is used, and the translated text is sanitized into the
                        // product name.
                        if (!m_LmHelper.GetModifier(productRow, ref textKey))
                        {
                            textKey = m_Ims.GetMetricOrEnglishKey(productId);
                        }
                        WriteTrace("add Ordered productIdentifier: " + productId, MsgPrio.Detail);
                        string productName = m_LmHelper.Sanitize(m_Ims.GetTextString(textKey));
                        WriteTrace("-- Have product " + productName, MsgPrio.Detail);

                        IRowCollectionWithMandatoryFields instructionCollection = (IRowCollectionWithMandatoryFields)productRow.GetChild("FinishingInstructionsCollection");
                        IRow[] instructionRows = instructionCollection.GetRows(true);
                        ArrayList lines = null;

                        foreach (IRow instructionRow in instructionRows)
                        {
                            // labels is created only when some product has an instruction row, so
                            // an order without any instructions returns null and PrintTracking
                            // prints no finishing label.
                            if (labels == null)
                            {
                                labels = new ArrayList();
                            }
                            if (lines == null)
                            {
                                lines = new ArrayList();
                                lines.Add(productName);
                            }
                            try
                            {
                                string name = (string)instructionRow["localizedname"];
                                string value = (string)instructionRow["localizedvalue"];
                                string instruction = name + " : " + value;
                                // Each instruction is "name : value", wrapped by the helper into
                                // lines of m_MaxFinishingWidth and collected after the product
                                // name.
                                m_LmHelper.LineWrapper(ref lines, instruction, m_MaxFinishingWidth, m_CharsKeep);
                            }
                            catch (Exception ex)
                            {
                                WriteTrace("The instruction field fetch threw an exception: " + ex.ToString(), MsgPrio.Alarm);
                            }
                        }

                        if (lines != null)
                        {
                            // Splitting starts once the instruction lines exceed
                            // m_MaxFinishingLines. Example: a maximum of 3 with five lines a to e
                            // gives [name, a, b, c] and then [name, continued, d, e]. Exactly
                            // three lines stay on a single label.
                            if (lines.Count > m_MaxFinishingLines + 1)
                            {
                                //split the instructions over several labels
                                int lineCount = 0;
                                ArrayList label = null;
                                for (int i = 1; i < lines.Count; i++)
                                {
                                    if (label == null)
                                    {
                                        label = new ArrayList();
                                        label.Add(productName);
                                        // Every label after the first for a product starts with
                                        // the continued text, which uses one of its line slots.
                                        if (i > 1)
                                        {
                                            string continued = m_Ims.GetTextString("Label.Printer.Continued.Instructions.22max.chars");
                                            label.Add(continued);
                                            lineCount++;
                                        }
                                    }
                                    label.Add(lines[i]);
                                    if (++lineCount >= m_MaxFinishingLines)
                                    {
                                        labels.Add(label);
                                        label = null;
                                        lineCount = 0;
                                    }
                                }
                                if (label != null)
                                {
                                    labels.Add(label);
                                }
                            }
                            else
                            {
                                // A product whose lines fit is added as one list. In both
                                // branches, element 0 of each list is the product name.
                                labels.Add(lines);
                            }
                        }
                        else
                        {
                            WriteTrace("----- No finishing instructions this product.", MsgPrio.Chatty);
                        }
                    }
                }
                DWriteTrace("End of Net2Retail Order ---------", MsgPrio.Detail);
            }
            catch (Exception ex)
            {
                WriteTrace("FinishingInstructions threw an exception: " + ex.ToString(), MsgPrio.Alarm);
                labels = null;
            }
            return labels;
        }

        /// <summary>
        /// Registers the given message at the given trace log level if it is not null.
        /// </summary>
        /// <param name="s">The string containing the message to be placed in the trace log.</param>
        /// <param name="mp">The priority level of the message (this is controlled by a registry key).</param>
        private void WriteTrace(string s, MsgPrio mp)
        {
            // Skipped without a trace log, so an instance built with the parameterless constructor
            // traces nothing.
            if (m_tlog != null)
            {
                m_tlog.WriteTrace(s, mp);
            }
        }

        /// <summary>
        /// Registers the given message at the given trace log level if it is not null.
        /// </summary>
        /// <param name="s">The string containing the message to be placed in the trace log.</param>
        /// <param name="mp">The priority level of the message (this is controlled by a registry key).</param>
        private void DWriteTrace(string s, MsgPrio mp)
        {
            // Behaves like WriteTrace, writing only when a trace log exists.
            if (m_tlog != null)
            {
                m_tlog.WriteTrace(s, mp);
            }
        }
                
        private bool IsInvoiceWithNoPricing
        {
            get
            {
                // True only for N2R orders paid online while the named enabler is on.
                // m_bPaidOnline is written only in GetAdditionalN2RInvoiceItems, so until that
                // runs for an order this reads the previous order's value. The result drives the
                // text line count, the suppression of totals and taxes, and the pricing flag on
                // each billable.
                if( (m_IsN2R) && ( m_bPaidOnline )  && ( EnablerManager.IsDeviceEnabled("JalvaViaCanada") ) )
                {
                    return true;
                }
                return false;
            }
        }

        //
        // Receipt Label Routines
        //

        private Hashtable BuildReceiptHashTable(int orderId)
        {
            DatabaseOrderAccessor doa = null;
            IRow order = null;
            Hashtable items = null;
            try
            {
                //Create the BOFactory if it isn't already created.
                if (m_BOFactory == null)
                {
                    m_BOFactory = new BOFactory();
                }

                order = (IRow)m_BOFactory.GetBO("Order", orderId, false);
                doa = new DatabaseOrderAccessor();
                // Loads pricing for the products whose service level is not 1, at the Ordered
                // stage. AttachBillables later reloads the calculator for each service.
                List<string> productIds = GetProductIds(order, FulfilledOn.APEX_ONLY);
                doa.InitFromOrder(orderId, eProductStage.Ordered, eFilterType.None, productIds);
                m_PC.InitFromOrder(doa);

                SetLanguage();

                // Sets m_IsN2R, which PrintReceipt and AttachBillables read after this method
                // returns.
                m_IsN2R = SafeGetBool(order, "Net2Retail", false);
                m_IsN2RPartner = false;
                IRowCollectionBase attributes = (IRowCollectionBase)order.GetChild("OrderAttributeCollection");
                if (attributes != null)
                {
                    // Only the first Net2RetailAppId attribute is checked. A value starting with
                    // "PN" marks a partner order.
                    IRow[] appIdRows = attributes.GetRows(true, "attributeName = 'Net2RetailAppId'");
                    if (appIdRows != null && appIdRows.Length > 0)
                    {
                        string appId = (string)appIdRows[0]["attributeValue"];
                        m_IsN2RPartner = appId.StartsWith("PN");
                    }
                }
                DWriteTrace("Is Net2Retail is " + m_IsN2R, MsgPrio.Detail);
                DWriteTrace("Is Net2Retail Partner is " + m_IsN2RPartner, MsgPrio.Detail);

                // Reset before any header builder adds to it.
                m_HeaderCapital = 0;
                items = GetStandardLabelItems(orderId, order, m_StandardLabelMaxWidth);
                // The cashier fields go after the shared items and before the order-kind specific
                // ones.
                ProcessCashierWarning(ref items, order, orderId);

                DWriteTrace("Using Barcode type .. " + m_BarcodeType, MsgPrio.Detail);
                DWriteTrace("Barcode enabled is .. " + m_IsReceiptBarcodeEnabled, MsgPrio.Detail);
                DWriteTrace("Unit Price print is . " + m_IsUnitPriceEnabled, MsgPrio.Detail);
                DWriteTrace("Header Capital ...... " + m_HeaderCapital, MsgPrio.Detail);

                // Same three-way choice as the tracking path: N2R first, then the exact value
                // "one", then standard.
                if (m_IsN2R)
                {
                    GetAdditionalN2RInvoiceItems(ref items, order, orderId);
                }
                else if (m_ItemsPerInvoice.CompareTo("one") == 0)
                {
                    GetAdditionalLinkedInvoiceItems(ref items, order, orderId);
                }
                else
                {
                    GetAdditionalStandardInvoiceItems(ref items, order, orderId);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced only. The partly built table is still returned and then
                // printed.
                string err = string.Format("Exception thrown in BuildReceiptHashTable for orderId = [{0}] : {1}", orderId, ex.ToString());
                WriteTrace(err, MsgPrio.Alarm);
            }
            if (order != null)
            {
                order.Dispose();
            }
            return items;
        }

        private void GetAdditionalN2RInvoiceItems(ref Hashtable items, IRow order, int orderId)
        {
            DatabaseOrderAccessor doa = null;
            string info = "";
            ArrayList billables = new ArrayList();

            try
            {
                doa = new DatabaseOrderAccessor();
                // Loads the order at the billing stage to check fulfillment. The notice is shown
                // only when some products are unfulfilled, billing waits for fulfillment and
                // tracking and invoice are not combined. Otherwise the row is skipped and counted.
                doa.InitFromOrder(orderId, m_BillingProductStage);
                if (!doa.AllProductsAreFulfilled && m_BillingProductStage == eProductStage.Fulfilled && !m_bCombineTrackingAndInvoice)
                {
                    info = m_Ims.GetTextString("Label.Printer.NotAllFulfilled");
                    items.Add("AllFulfilled", info);
                }
                else
                {
                    m_HeaderCapital++;
                    items.Add("AllFulfilled", Skip.token);
                }
            }
            catch
            {
                // If the check throws, no AllFulfilled key is added, but the row is still counted
                // as skipped.
                m_HeaderCapital++;
            }

            info = SafeGetString(order, "PaymentMethod", "");
            if (info != "")
            {
                // Only the exact value "PaidOnLine" marks online payment. The stored value is then
                // translated for the label.
                m_bPaidOnline = info.Equals("PaidOnLine");
                info = m_Ims.GetTextString(info);
                items.Add("PaymentMethod", info);
            }
            else
            {
                items.Add("PaymentMethod", Skip.token);
                m_HeaderCapital++;
            }

            // Each missing header field adds 1. Example: a missing NetBrand and a missing parent
            // order id add 2, while a present ExternalOrderNumber adds 0.
            m_HeaderCapital += SafeProcessString(order, "NetBrand", null, items);
            m_HeaderCapital += SafeProcessString(order, "ExternalOrderNumber", null, items);
            m_HeaderCapital += SafeProcessString(order, "NetPartnerParentOrderID", m_Ims.GetTextString("Label.Printer.SplitOrder"), items);

            bool isReprint = SafeGetBool(order, "NetReprint", false);
            WriteTrace("NetReprint " + isReprint, MsgPrio.Alert);
            if (!isReprint)
            {
                m_HeaderCapital++;
                items.Add("Reprint", Skip.token);
            }
            else
            {
                items.Add("Reprint", m_Ims.GetTextString("Label.Printer.Reprint"));
            }

            // N2R invoices bill only the products whose service level is not 1.
            AttachBillables(order, ref billables, orderId, FulfilledOn.APEX_ONLY);

            decimal totalAmountDue = 0;
            // With prices included, all billables go on the label. Without, the PriceNotIncluded
            // notice is added and the billables still appear if there are any. Only when there are
            // none does the invoice get a fixed "1 of 1" page count and no BillableItems key.
            if (m_LmHelper.IsPriceIncluded(m_PC, orderId, ref totalAmountDue))
            {
                items.Add("PriceNotIncluded", Skip.token);
                items.Add("BillableItems", billables);
                return;
            }

            WriteTrace("N2R - No prices included", MsgPrio.Warning);
            items.Add("PriceNotIncluded", m_Ims.GetTextString("Label.Printer.PriceNotIncluded"));
            if (billables != null && billables.Count > 0)
            {
                items.Add("BillableItems", billables);
                return;
            }

            string pageSep = m_Ims.GetTextString("Label.Printer.1of2.2of2");
            items.Add("PageCount", "1 " + pageSep + " 1");
        }

        private void GetAdditionalStandardInvoiceItems(ref Hashtable items, IRow order, int orderId)
        {
            // Unlike the N2R path, this is not cut to a width, and a missing number gives an empty
            // string.
            string info = SafeGetString(order, "ExternalOrderNumber", "");
            items.Add("ExternalOrderNumber", info);
            WriteTrace("Claim Ticket ExternalOrderNumber = " + info, MsgPrio.Alert);

            ArrayList billables = new ArrayList();
            // Products whose service level is not 1 are always billed. Service level 1 products
            // are added after them only when the order total barcode is off.
            AttachBillables(order, ref billables, orderId, FulfilledOn.APEX_ONLY);
            WriteTrace("billables size is " + billables.Count, MsgPrio.Alert);
            if (!IsOrderTotalBarcodeEnabled)
            {
                AttachBillables(order, ref billables, orderId, FulfilledOn.KIOSK_ONLY);
            }
            WriteTrace("billables size is now (attach this) " + billables.Count, MsgPrio.Alert);
            items.Add("BillableItems", billables);
        }

        private void GetAdditionalLinkedInvoiceItems(ref Hashtable items, IRow order, int orderId)
        {
            // Delegates to the standard builder, so one-item invoices receive the same keys. Only
            // the formatter layout differs.
            GetAdditionalStandardInvoiceItems(ref items, order, orderId);
        }

        private void ProcessCashierWarning(ref Hashtable items, IRow order, int orderId)
        {
            string info = "";
            // With the warning on, both notice rows get translated text. With it off, both are
            // Skip.token and count as two skipped header rows.
            if (m_IsCashierWarningOn)
            {
                info = m_Ims.GetTextString("Label.Printer.CashierNotice");
                items.Add("CashierNotice", info);
                info = m_Ims.GetTextString("Label.Printer.ScanAll");
                items.Add("ScanAll", info);
                return;
            }
            m_HeaderCapital += 2;
            items.Add("CashierNotice", Skip.token);
            items.Add("ScanAll", Skip.token);
        }

        /// <summary>
        /// Adds the billable items (products, charges, fees, promotions, taxes, totals and comments)
        /// of the given service to the list of billables.
        /// </summary>
        private void AttachBillables(IRow order, ref ArrayList billables, int orderId, FulfilledOn service)
        {
            // Name width: the N2R width for N2R orders, 500 for one-item invoices, and the
            // standard width otherwise.
            int chopLen = m_StdProductTextWidth;
            if (m_IsN2R)
            {
                chopLen = m_N2RProductTextWidth;
            }
            else if (m_ItemsPerInvoice.CompareTo("one") == 0)
            {
                chopLen = 500;
            }

            // Default currency name. For N2R orders it is replaced below by the configured
            // currency whose symbol matches the order.
            string currency = Cfg.GetString("PricingSettingsValues", "Currency", "dollars");

            try
            {
                DatabaseOrderAccessor doa = new DatabaseOrderAccessor();
                List<string> productIds = GetProductIds(order, service);
                // No products for this service means nothing is added, not even a total line.
                if (productIds.Count == 0)
                {
                    DWriteTrace("Return. Nothing found to process for " + service, MsgPrio.Detail);
                    return;
                }

                // Kiosk-only billing of non-N2R orders, and kiosk orders when tracking and invoice
                // are combined, use the Ordered stage. The field keeps Ordered after this call.
                if ((service == FulfilledOn.KIOSK_ONLY && !m_IsN2R) || (m_bCombineTrackingAndInvoice && m_LmHelper.IsKioskOrder(orderId)))
                {
                    DWriteTrace("KIOSK_ONLY and !N2R or we're printing the receipt before fulfillment - use ORDERED", MsgPrio.Alert);
                    m_BillingProductStage = eProductStage.Ordered;
                }
                doa.InitFromOrder(orderId, m_BillingProductStage, eFilterType.None, productIds);

                if (m_IsN2R)
                {
                    //find the configured currency whose symbol matches the currency of the order
                    bool found = false;
                    // Example: an order currency symbol that equals the CurrencySymbol under a
                    // subkey named Euro makes Euro the currency. With no match, the currency falls
                    // back to PricingSettingsValues\Currency.
                    string[] currencies = Cfg.GetSubKeyNames("Pricing\\Currencies");
                    foreach (string name in currencies)
                    {
                        string symbol = Cfg.GetString("Pricing\\Currencies\\" + name, "CurrencySymbol");
                        if (symbol != null && symbol.Length > 0 && symbol.Equals(doa.OrderCurrency))
                        {
                            currency = name;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        currency = Cfg.GetString("PricingSettingsValues", "Currency");
                    }
                }
                WriteTrace("OrderCurrency is " + currency, MsgPrio.Warning);

                string itemId = "";
                string itemName = "";
                string upc = "";
                int qty = 0;
                decimal solePrice = 0;
                decimal bandPrice = 0;
                decimal amount = 0;
                string totalName = "";

                // Refreshes the calculator, then reloads it with only this service's products.
                // Every line below reads from this filtered view.
                m_PC.Refresh();
                m_PC.InitFromOrder(doa);

                long numProdLines = m_PC.GetNumLineItems(eLineType.Product);
                DWriteTrace("...NumProdLines ... " + numProdLines, MsgPrio.Alert);
                long numChargeLines = m_PC.GetNumLineItems(eLineType.Charge);
                DWriteTrace("...NumChargeLines . " + numChargeLines, MsgPrio.Alert);
                long numFeeLines = m_PC.GetNumLineItems(eLineType.Fee);
                DWriteTrace("...NumFeeLines .... " + numFeeLines, MsgPrio.Alert);
                long numTaxLines = m_PC.GetNumLineItems(eLineType.Tax);
                DWriteTrace("...NumTaxLines .... " + numTaxLines, MsgPrio.Alert);
                long numPromoLines = m_PC.GetNumLineItems(eLineType.Promotion);
                DWriteTrace("...nNumPromoLines . " + numPromoLines, MsgPrio.Alert);

                DWriteTrace("Process Products -------- ", MsgPrio.Detail);
                // Products, charges and fees are added in that order. Then come the N2R-only
                // promotions, subtotal, taxes and tax total, then the order total and the
                // comments.
                ProcessStandardItem(eLineType.Product, service, chopLen, ref billables, currency, orderId);
                DWriteTrace("Process Charges -------- ", MsgPrio.Detail);
                ProcessStandardItem(eLineType.Charge, service, chopLen, ref billables, currency, orderId);
                DWriteTrace("Process Fees -------- ", MsgPrio.Detail);
                ProcessStandardItem(eLineType.Fee, service, chopLen, ref billables, currency, orderId);

                if (m_IsN2R)
                {
                    DWriteTrace("Process N2R Promotions -------- ", MsgPrio.Detail);
                    ProcessStandardItem(eLineType.Promotion, service, chopLen, ref billables, currency, orderId);

                    // The subtotal and taxes are listed only when the invoice shows prices and no
                    // order total barcode is used.
                    if (!IsInvoiceWithNoPricing && !IsOrderTotalBarcodeEnabled)
                    {
                        DWriteTrace("Process Taxes ----------------- ", MsgPrio.Detail);
                        DWriteTrace("Process Subtotal - ", MsgPrio.Detail);
                        m_PC.GetLineItem(eLineType.SubTotal, 0, out itemId, out itemName, out upc, out qty, out solePrice, out bandPrice, out amount);
                        // A subtotal of 0 still gets a net amount line. Only negative amounts are
                        // left out.
                        if (amount >= 0)
                        {
                            totalName = m_LmHelper.GetTranslatedText("NET_AMOUNT", chopLen, false);
                            BillableItem netAmount = new BillableItem(new List<string>() { totalName }, qty, amount, "", m_IsUnitPriceEnabled, m_BarcodeType, currency);
                            WriteTrace("Net Amount Due is " + amount, MsgPrio.Detail);
                            netAmount.bumpLineFore = true;
                            netAmount.isTotalLine = true;
                            netAmount.bumpLineAft = true;
                            netAmount.isTaxItem = false;
                            netAmount.isValidBarcode = false;
                            netAmount.printQty = false;
                            netAmount.totalLines = 3;
                            netAmount.itemName2 = "";
                            netAmount.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
                            billables.Add(netAmount);
                        }

                        ProcessTaxItems(service, chopLen, ref billables, currency);

                        // A total tax line is added only when there are at least two tax lines.
                        if (numTaxLines > 1)
                        {
                            m_Log.LogInfo("Process total taxes - found more than 1 tax item");
                            m_PC.GetLineItem(eLineType.TotalTax, 0, out itemId, out itemName, out upc, out qty, out solePrice, out bandPrice, out amount);
                            if (amount >= 0)
                            {
                                totalName = m_LmHelper.GetTranslatedText("TOTAL_TAX_AMOUNT", chopLen, false);
                                BillableItem totalTax = new BillableItem(new List<string>() { totalName }, qty, amount, "", m_IsUnitPriceEnabled, m_BarcodeType, currency);
                                WriteTrace("Total Tax Due is " + amount, MsgPrio.Warning);
                                totalTax.bumpLineFore = true;
                                totalTax.isTotalLine = true;
                                totalTax.bumpLineAft = true;
                                totalTax.isValidBarcode = false;
                                totalTax.printQty = false;
                                totalTax.totalLines = 3;
                                totalTax.itemName2 = "";
                                totalTax.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
                                billables.Add(totalTax);
                            }
                        }
                    }
                }

                // True when the enabler is on and the calculator reports no tax lines. It
                // suppresses the N2R total line below.
                bool noTaxLinesInCanada = EnablerManager.IsDeviceEnabled("JalvaViaCanada") && !(numTaxLines > 0);
                if ((m_IsN2R && !IsInvoiceWithNoPricing && !noTaxLinesInCanada) || IsOrderTotalBarcodeEnabled)
                {
                    // Totals go only on the pass for products whose service level is not 1. With
                    // the order total barcode the amount is the subtotal, otherwise the total.
                    // With split receipts, the split amount is added before the rest of the order.
                    if (service == FulfilledOn.APEX_ONLY)
                    {
                        eLineType amountType = IsOrderTotalBarcodeEnabled ? eLineType.SubTotal : eLineType.Total;
                        totalName = m_LmHelper.GetTranslatedText("FormHealthChecks.Total", 29, false);
                        List<string> names = new List<string>() { totalName };

                        if (ReceiptSettingHelper.PrintSplitReceipt)
                        {
                            BillableItem splitAmount = GetBillableItemForAmount(orderId, amountType, true, names, currency);
                            if (splitAmount != null)
                            {
                                billables.Add(splitAmount);
                            }
                        }
                        BillableItem orderAmount = GetBillableItemForAmount(orderId, amountType, false, names, currency);
                        if (orderAmount != null)
                        {
                            billables.Add(orderAmount);
                        }
                    }
                }

                if (m_IsN2R)
                {
                    ProcessInvoiceComments(chopLen, ref billables, currency);
                }
            }
            catch (Exception ex)
            {
                // Errors leave the billables added so far in the list.
                string err = string.Format("Exception thrown in buildReceiptHashTable for orderId = [{0}] : {1}", orderId, ex.ToString());
                WriteTrace(err, MsgPrio.Alarm);
            }
            DWriteTrace("OrderCurrency is still " + currency, MsgPrio.Warning);
        }

        /// <summary>
        /// Adds a billable item for every line of the given type.
        /// With split receipts, products are processed twice: first those not on the split list, then those on it.
        /// </summary>
        public void ProcessStandardItem(eLineType eType, FulfilledOn service, int chopLen, ref ArrayList billables, string currencyName, int orderId)
        {
            string itemId = "";
            string itemName = "";
            string upc = "";
            int qty = 0;
            decimal solePrice = 0;
            decimal bandPrice = 0;
            decimal amount = 0;
            string labelName = "";
            int serviceLevel = 0;
            string destination = "";
            DatabaseOrderAccessor doa = new DatabaseOrderAccessor();
            bool restoreOrder = false;
            decimal priceToUse = 0;

            DWriteTrace("ProcessStandardItem ------------------------", MsgPrio.Detail);
            try
            {
                // Only products are split. With split receipts off, one pass runs over the
                // calculator as AttachBillables loaded it.
                bool splitProducts = ReceiptSettingHelper.PrintSplitReceipt && eType == eLineType.Product;
                int passes = splitProducts ? 2 : 1;
                List<string> splitIds = null;
                if (ReceiptSettingHelper.PrintSplitReceipt)
                {
                    // The ids come from a comma-separated setting and are used untrimmed, so "A,
                    // B" yields "A" and " B".
                    splitIds = new List<string>(ReceiptSettingHelper.ProductIdsForSplitReceipt.Split(','));
                }

                for (int pass = 0; pass < passes; pass++)
                {
                    if (splitProducts)
                    {
                        // Pass 0 loads the order excluding the split ids. Pass 1 loads it with
                        // eFilterType.None and the ids. restoreOrder makes the finally reload the
                        // full order at the billing stage.
                        eFilterType filter = (pass == 1) ? eFilterType.None : eFilterType.Exclude;
                        doa.InitFromOrder(orderId, m_BillingProductStage, filter, splitIds);
                        m_PC.InitFromOrder(doa);
                        restoreOrder = true;
                    }

                    long numLines = m_PC.GetNumLineItems(eType);
                    for (int i = 0; i < numLines; i++)
                    {
                        m_PC.GetLineItem(eType, i, out itemId, out itemName, out upc, out qty, out solePrice, out bandPrice, out amount, out serviceLevel, out destination);
                        // A nameless line falls back to its id.
                        if (itemName == null || itemName.Length <= 0)
                        {
                            if (itemId != null && itemId.Length > 0)
                            {
                                itemName = itemId;
                            }
                        }

                        //skip free products and lines without an amount
                        if (solePrice == 0 && bandPrice == 0 && eType == eLineType.Product)
                        {
                            // Products with both prices 0 are free and skipped. Any line type with
                            // an amount of 0 is skipped next.
                            continue;
                        }
                        if (amount == 0)
                        {
                            continue;
                        }

                        string serviceLevelKey = Cfg.GetString("DPSLabelService\\ServiceLevel", serviceLevel.ToString(), "none");
                        if (serviceLevelKey == "none" || m_ItemsPerInvoice != "one")
                        {
                            bdb.serviceLevelText = "";
                        }

                        WriteTrace(eType + ": sole = " + solePrice + ", band = " + bandPrice + ", sl = " + serviceLevel, MsgPrio.Detail);
                        WriteTrace("..upc = " + upc + ", sname = " + itemName + "]", MsgPrio.Detail);
                        // The helper decides which barcode, if any, the line shows. It uses the
                        // order kind, the order total and receipt barcode settings, the service
                        // level, the service and the name.
                        upc = m_LmHelper.BarcodeDisplayRules(upc, m_IsN2R, m_OrderTotalBarcodeEnabled, serviceLevel, service, m_IsReceiptBarcodeEnabled, itemName);
                        WriteTrace("upc now set to = " + upc, MsgPrio.Detail);

                        // Fees show their amount as the price. Other lines use the sole price, or
                        // the band price when the sole price is 0.
                        if (eType == eLineType.Fee)
                        {
                            priceToUse = amount;
                        }
                        else
                        {
                            priceToUse = (solePrice == 0) ? bandPrice : solePrice;
                        }

                        string fullName = "";
                        // Non-N2R names are translated and chopped. N2R names are used as sent,
                        // only truncated, and the raw name also serves as the full name.
                        if (!m_IsN2R)
                        {
                            labelName = m_LmHelper.GetTranslatedTextMorE(itemName, chopLen, true);
                            string textKey = m_Ims.GetMetricOrEnglishKey(itemName);
                            fullName = m_Ims.GetTextString(textKey);
                        }
                        else
                        {
                            labelName = m_LmHelper.Truncate(itemName, -chopLen, true);
                            fullName = itemName;
                        }

                        string trace = string.Format(eType + ": Name={0}, priceToUse={1}, Quantity={2} SL={3}, dest={4}, fullName={5}", labelName, priceToUse, qty, serviceLevel, destination, fullName);
                        WriteTrace(trace, MsgPrio.Detail);

                        // pass == 0 marks items for the first receipt, so without splitting every
                        // item is marked.
                        ProcessBillableItem(labelName, priceToUse, amount, qty, upc, ref billables, serviceLevel, service, currencyName, itemName, fullName, eType, pass == 0);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while processing a standard billable item. {0}", ex.ToString());
                WriteTrace(ex.Message, MsgPrio.Alarm);
            }
            finally
            {
                // Runs even after an exception, so the calculator holds the full order again
                // whenever it was filtered for a split pass.
                if (restoreOrder)
                {
                    doa.InitFromOrder(orderId, m_BillingProductStage);
                    m_PC.InitFromOrder(doa);
                }
            }
        }

        /// <summary>
        /// Adds a billable item for every tax line.
        /// </summary>
        public void ProcessTaxItems(FulfilledOn service, int chopLen, ref ArrayList billables, string currencyName)
        {
            string itemId = "";
            string itemName = "";
            string upc = "";
            int qty = 0;
            decimal taxRate = 0;
            decimal bandPrice = 0;
            decimal amount = 0;
            int serviceLevel = 0;
            string destination = "";

            // Taxes are read from the calculator as last loaded by AttachBillables.
            long numTaxLines = m_PC.GetNumLineItems(eLineType.Tax);
            WriteTrace("Got tax lines = " + numTaxLines, MsgPrio.Detail);
            for (int i = 0; i < numTaxLines; i++)
            {
                WriteTrace("Request tax lines " + i, MsgPrio.Detail);
                m_PC.GetLineItem(eLineType.Tax, i, out itemId, out itemName, out upc, out qty, out taxRate, out bandPrice, out amount, out serviceLevel, out destination);
                // The tax line's id, not its name, becomes the label text.
                string labelName = m_LmHelper.Truncate(itemId, -chopLen, false);
                upc = m_LmHelper.BarcodeDisplayRules(upc, m_IsN2R, m_OrderTotalBarcodeEnabled, serviceLevel, service, m_IsReceiptBarcodeEnabled, itemName);
                List<string> names = new List<string>() { labelName };
                WriteTrace("Tax = " + taxRate + ", band = " + bandPrice + ", nAmount = " + amount, MsgPrio.Debug);
                WriteTrace("..upc = " + upc + ", sname = " + itemName + " sItemId = [" + itemId + "]", MsgPrio.Debug);

                BillableItem taxItem = new BillableItem(names, qty, amount, "", m_IsUnitPriceEnabled, m_BarcodeType, currencyName);
                taxItem.isTaxItem = true;
                taxItem.isValidBarcode = false;
                taxItem.printQty = false;
                taxItem.totalLines = 2;
                taxItem.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
                // Example: a rate of 0.0825 times 100 is 8.2500, trimmed to "8.25", which gives
                // "8.25% -" as the second name line.
                string taxPercent = (taxRate * 100).ToString().TrimEnd('0');
                taxItem.itemName2 = taxPercent + "% -";
                billables.Add(taxItem);
            }
        }

        /// <summary>
        /// Adds a billable item without price for every invoice comment of the pricing calculator.
        /// </summary>
        public void ProcessInvoiceComments(int chopLen, ref ArrayList billables, string currencyName)
        {
            string text = "";
            if (m_PC.InvoiceComments != null)
            {
                // Only on invoices without pricing does the first comment get an extra line before
                // it. Every comment is a text-only item with zero quantity and price.
                bool firstComment = IsInvoiceWithNoPricing;
                foreach (string comment in m_PC.InvoiceComments)
                {
                    text = m_LmHelper.GetTranslatedText(comment, chopLen * -1, false);
                    List<string> names = new List<string>() { text };
                    BillableItem commentItem = new BillableItem(names, 0, 0m, "", false, m_BarcodeType, currencyName);
                    commentItem.fullPrintName = text;
                    commentItem.justSku = true;
                    commentItem.bumpLineFore = firstComment;
                    commentItem.totalLines = firstComment ? 2 : 1;
                    commentItem.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
                    billables.Add(commentItem);
                    firstComment = false;
                    WriteTrace("added a billable for an invoice comment" + comment, MsgPrio.Chatty);
                }
            }
        }

        /// <summary>
        /// Fills the billable data bundle and lets the billable item chain add the item to the billables.
        /// </summary>
        public void ProcessBillableItem(string labelName, decimal priceToUse, decimal totalPrice, int nQty, string barcode, ref ArrayList billables, int serviceLevel, FulfilledOn service, string currencyName, string refname, string fullPrintName, eLineType eType, bool onFirstReceipt)
        {
            if (m_pb == null)
            {
                m_pb = CreateBillableItemBase.Chain(m_tlog);
            }
            WriteTrace("ProcessBillableItem barcode = " + barcode, MsgPrio.Verbose);

            // The service level text appears only on one-item invoices that have a configured key
            // for the level.
            string serviceLevelKey = Cfg.GetString("DPSLabelService\\ServiceLevel", serviceLevel.ToString(), "none");
            if (serviceLevelKey != "none" && m_ItemsPerInvoice == "one")
            {
                bdb.serviceLevelText = m_Ims.GetTextString(serviceLevelKey);
            }
            else
            {
                bdb.serviceLevelText = "";
            }

            // bdb is a single shared instance. The fields below are rewritten for every item
            // before the chain reads them.
            bdb.barcodeType = m_BarcodeType;
            bdb.labelName = labelName;
            bdb.priceToUse = priceToUse;
            bdb.totalPrice = totalPrice;
            bdb.nQty = nQty;
            bdb.barcode = barcode;
            bdb.serviceLevel = serviceLevel;
            bdb.service = service;
            bdb.isUnitPriceEnabled = m_IsUnitPriceEnabled;
            bdb.isReceiptBarcodeEnabled = m_IsReceiptBarcodeEnabled;
            bdb.currencyName = currencyName;
            bdb.barcodeLines = 4;
            bdb.isN2R = m_IsN2R;
            // Invoices without pricing use the standard text line count instead of the N2R one.
            bdb.n2RTextLines = IsInvoiceWithNoPricing ? m_StdTextLines : m_N2RTextLines;
            bdb.stdTextLines = m_StdTextLines;
            bdb.retailerCode = m_RetailerCode;
            bdb.refName = refname;
            bdb.fullPrintName = fullPrintName;
            bdb.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
            bdb.isCharge = (eType == eLineType.Charge);
            bdb.onFirstReceipt = onFirstReceipt;

            // A false result from the chain is only traced, and processing goes on with the next
            // line.
            if (!m_pb.CreateBillableItem(m_BarcodeType, bdb, ref billables))
            {
                WriteTrace("ProcessUPC failed." + m_BarcodeType, MsgPrio.Alarm);
            }
        }

        /// <summary>
        /// Builds the total line of the invoice. With split receipts the amount is either the sum of the
        /// split products or the rest of the order.
        /// </summary>
        /// <returns>The billable item, or null if the amount is not positive or on an exception.</returns>
        private BillableItem GetBillableItemForAmount(int nOrderId, eLineType amountType, bool bIsSplitProductReceipt, List<string> lstName, string strCurrency)
        {
            BillableItem item = null;
            string itemId = "";
            string itemName = "";
            string upc = "";
            int qty = 0;
            decimal solePrice = 0;
            decimal bandPrice = 0;
            decimal amount = 0;

            try
            {
                // Reads the first line of the requested type, subtotal or total, from the
                // calculator as currently loaded.
                m_PC.GetLineItem(amountType, 0, out itemId, out itemName, out upc, out qty, out solePrice, out bandPrice, out amount);
                WriteTrace("nAmount for " + amountType + " is " + amount, MsgPrio.Detail);

                // With split receipts, the calculator is reloaded with only the split products.
                // Their priced product amounts are summed, skipping lines whose sole and band
                // prices are both 0.
                if (ReceiptSettingHelper.PrintSplitReceipt)
                {
                    List<string> splitIds = new List<string>(ReceiptSettingHelper.ProductIdsForSplitReceipt.Split(','));
                    try
                    {
                        DatabaseOrderAccessor splitDoa = new DatabaseOrderAccessor();
                        splitDoa.InitFromOrder(nOrderId, m_BillingProductStage, eFilterType.None, splitIds);
                        m_PC.InitFromOrder(splitDoa);

                        decimal orderAmount = amount;
                        decimal splitAmount = 0;
                        long numLines = m_PC.GetNumLineItems(eLineType.Product);
                        for (int i = 0; i < numLines; i++)
                        {
                            m_PC.GetLineItem(eLineType.Product, i, out itemId, out itemName, out upc, out qty, out solePrice, out bandPrice, out amount);
                            if (solePrice != 0 || bandPrice != 0)
                            {
                                splitAmount += amount;
                            }
                        }
                        // Example: an order amount of 30.00 with split products worth 12.00 gives
                        // 12.00 for the split receipt and 18.00 for the rest.
                        amount = bIsSplitProductReceipt ? splitAmount : orderAmount - splitAmount;
                    }
                    catch (Exception ex)
                    {
                        m_Log.LogErr("Exception occurred while getting pricing data from the pricing calculator. {0}", ex.ToString());
                        WriteTrace("Exception occurred while getting pricing data from the pricing calculator: " + ex.ToString(), MsgPrio.Alarm);
                        amount = 0;
                    }
                    finally
                    {
                        // The finally reloads the full order at the billing stage, whether or not
                        // the split sums succeeded.
                        DatabaseOrderAccessor orderDoa = new DatabaseOrderAccessor();
                        orderDoa.InitFromOrder(nOrderId, m_BillingProductStage);
                        m_PC.InitFromOrder(orderDoa);
                    }
                }

                // Zero or negative amounts give null, so no total line is added.
                if (amount > 0)
                {
                    item = new BillableItem(lstName, qty, amount, "", m_IsUnitPriceEnabled, m_BarcodeType, strCurrency);
                    item.bumpLineFore = true;
                    item.isTotalLine = true;
                    item.bumpLineAft = true;
                    item.isTaxItem = false;
                    item.isValidBarcode = false;
                    item.printQty = false;
                    item.totalLines = 3;
                    item.itemName2 = "";
                    item.N2RBillablesNoPrice = IsInvoiceWithNoPricing;
                    item.refName = bIsSplitProductReceipt ? "AmountSplit" : "AmountNonSplit";

                    if (IsOrderTotalBarcodeEnabled)
                    {
                        // With the order total barcode, the helper encodes the amount. An empty
                        // result keeps the line without a barcode. A value marks the barcode valid
                        // and sets totalLines to the text line count plus 4.
                        item.barcode = m_LmHelper.CreatePriceUPC(amount, m_BarcodeType, bIsSplitProductReceipt, m_IsN2RPartner);
                        if (item.barcode == "")
                        {
                            item.isValidBarcode = false;
                        }
                        else
                        {
                            item.isValidBarcode = true;
                            item.totalLines = m_IsN2R ? m_N2RTextLines + 4 : m_StdTextLines + 4;
                        }
                        WriteTrace("Print barcode for Total Amount Due :" + item.barcode, MsgPrio.Detail);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while creating a billable item for the invoice amount. {0}", ex.ToString());
                WriteTrace("Exception occurred while creating a billable item for the invoice amount: " + ex.ToString(), MsgPrio.Alarm);
                item = null;
            }
            return item;
        }

        //
        // Address Label Routines
        //

        private Hashtable GetAddressLabelItems(int OrderId)
        {
            Hashtable address = new Hashtable();
            Hashtable items = new Hashtable();

            //Hashtable to store the customer information.
            IRow shippingAddress = null;

            try
            {
                // Called here to set m_Language, which PrintAddress passes to the printer.
                GetCulture();

                //Create the BOFactory if it isn't already created.
                if (m_BOFactory == null)
                {
                    m_BOFactory = new BOFactory();
                }

                IRow order = (IRow)m_BOFactory.GetBO("Order", OrderId, false);

                // The Net2Retail flag only changes the trace text; the address comes from the same
                // place either way.
                m_IsN2R = SafeGetBool(order, "Net2Retail", false);
                if (m_IsN2R == false)
                {
                    WriteTrace("This is a NOT a Net2Retail Order. Getting Customer Address for order " + OrderId.ToString(), MsgPrio.Detail);
                }
                else
                {
                    WriteTrace("This is a Net2Retail Order. Getting Customer Address for order " + OrderId.ToString(), MsgPrio.Detail);
                }

                try
                {
                    IRow customer = (IRow)order.GetChild("Customer");
                    IRowCollection addressCollection = (IRowCollection)customer.GetChild("CustomerAddressCollection");
                    // Only addresses of type 2 are used, and when there are several, the first row
                    // returned.
                    IRow[] rows = addressCollection.GetRows(true, "addressType = 2");  // shipping addresses only
                    if ((rows == null) || (rows.Length <= 0))
                    {
                        return null;
                    }
                    else
                    {
                        shippingAddress = rows[0];
                    }
                }
                catch (Exception ex)
                {
                    WriteTrace("Couldn't get customer shipping address record from BO database.", MsgPrio.Alarm);
                    m_Log.LogErr("Couldn't get customer shipping address record from BO database for order {0}. {1}", OrderId.ToString(), ex.ToString());
                    return null;
                }
                address.Add("salutation", SafeGetString(shippingAddress, "salutation", ""));
                address.Add("firstname", SafeGetString(shippingAddress, "firstName", ""));
                address.Add("middleinitial", SafeGetString(shippingAddress, "middleInitial", ""));
                address.Add("lastname", SafeGetString(shippingAddress, "lastName", ""));
                address.Add("title", SafeGetString(shippingAddress, "title", ""));
                address.Add("company", SafeGetString(shippingAddress, "company", ""));
                address.Add("address1", SafeGetString(shippingAddress, "address1", ""));
                address.Add("address2", SafeGetString(shippingAddress, "address2", ""));
                address.Add("address3", SafeGetString(shippingAddress, "address3", ""));
                address.Add("city", SafeGetString(shippingAddress, "city", ""));
                address.Add("stateprovince", SafeGetString(shippingAddress, "stateProvince", ""));
                address.Add("postalcode", SafeGetString(shippingAddress, "postalCode", ""));
                address.Add("area", SafeGetString(shippingAddress, "area", ""));
                address.Add("country", SafeGetString(shippingAddress, "country", ""));


                //Check for the required fields.
                String[] arrRequiredFields = Cfg.GetString("DPSLabelService\\AddressLabel", "RequiredFields").Split(',');
                // Required field names are lower-cased and compared with the keys above, and a
                // name listed in OverrideRequiredFields of the private section is not required.
                // Example: RequiredFields "address1,City" with an empty city ends the build with
                // null. Empty names from doubled commas are ignored.
                foreach (string strField in arrRequiredFields)
                {
                    if (strField.Length > 0)
                    {
                        try
                        {
                            if (Cfg.KeyExists("DPSLabelService\\AddressLabelPrivate"))
                            {
                                if (Array.IndexOf(Cfg.GetString("DPSLabelService\\AddressLabelPrivate", "OverrideRequiredFields").Split(','), strField.ToLower()) >= 0)
                                {
                                    continue;
                                }
                            }
                        }
                        catch (Exception) { }
                        if ((address[strField.ToLower()] == null) || (address[strField.ToLower()].ToString().Length == 0))
                        {
                            WriteTrace("Can't print address label for order " + OrderId.ToString() + ".  The customer address is missing the field " + strField, MsgPrio.Alarm);
                            m_Log.LogWarn("Can't print address label for order {0}.  The customer address is missing the field {1}.", OrderId.ToString(), strField);
                            return null;
                        }
                    }
                }


                // OrderId stays in the table, and PrintAddress reads it for its error messages.
                items.Add("OrderId", OrderId);
                {
                    string name = "";
                    // Example: salutation "Dr", first "Anna", no middle initial and last "Smith"
                    // give "Dr Anna Smith".
                    name = AddFieldToName(name, (string)address["salutation"]);
                    name = AddFieldToName(name, (string)address["firstname"]);
                    name = AddFieldToName(name, (string)address["middleinitial"]);
                    name = AddFieldToName(name, (string)address["lastname"]);
                    AddToContents(ref items, "MailingName", name);
                    // The address values come from SafeGetString with empty defaults, so none of
                    // them is null here.
                    AddToContents(ref items, "Company", address["company"].ToString());
                    AddToContents(ref items, "Address1", address["address1"].ToString());
                    AddToContents(ref items, "Address2", address["address2"].ToString());
                    AddToContents(ref items, "Address3", address["address3"].ToString());
                    {
                        string cityStateZip = "";
                        // Example: "Townsville", "QLD" and "4810" give "Townsville, QLD 4810".
                        // Without a city the result is "QLD 4810", with no comma.
                        cityStateZip = AddFieldToName(cityStateZip, (string)address["city"]);
                        if (cityStateZip.Length > 0)
                        {
                            cityStateZip += ",";
                        }
                        cityStateZip = AddFieldToName(cityStateZip, (string)address["stateprovince"]);
                        cityStateZip = AddFieldToName(cityStateZip, (string)address["postalcode"]);
                        AddToContents(ref items, "CityStateZip", cityStateZip);
                        AddToContents(ref items, "Country", address["country"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                WriteTrace("Couldn't get the items for the shipping address label.", MsgPrio.Alarm);
                m_Log.LogErr("Exception occurred while getting the items for the shipping address label for order {0}. {1}", OrderId.ToString(), ex.ToString());
                items = null;
            }
            return items;
        }


        private string AddFieldToName(string strOriginal, string strField)
        {
            try
            {
                // Appends strField with one separating space and skips empty fields. A null field
                // throws, is logged, and leaves the original unchanged.
                if (strField.Length > 0)
                {
                    if (strOriginal.Length > 0)
                    {
                        strOriginal = strOriginal + " ";
                    }
                    return strOriginal + strField;
                }
            }
            catch (Exception ex)
            {
                WriteTrace("Exception occurred while building a address label string. " + ex.ToString(), MsgPrio.Alarm);
                m_Log.LogErr("Exception occurred while building a address label string. {0}", ex.ToString());
            }
            return strOriginal;
        }

        private bool AddToContents(ref Hashtable htAddress, string strItemName, string strItem)
        {
            // Every field gets an entry: its wrapped lines, or a one-element Skip.token list when
            // it is empty or would pass the line limit. NumAddressLines keeps the running total.
            // Example: a limit of 6 with 5 lines used and a field wrapping to 2 gives 7, so that
            // field is skipped, a warning is logged and false is returned. A later shorter field
            // can still fit.
            bool success = true;
            List<string> slSkip = new List<string>(new string[] { Skip.token });

            try
            {
                if (strItem.Length <= 0)
                {
                    htAddress.Add(strItemName, slSkip);
                    return true;
                }
                strItem = m_LmHelper.Sanitize(strItem);

                if (!htAddress.ContainsKey("NumAddressLines"))
                {
                    htAddress.Add("NumAddressLines", 0);
                }

                List<string> strList = m_LmHelper.LineWrapSplitWord(strItem, m_AddressLabelMaxWidth, m_AddressLabelMaxWidth, 2); //word wrap lines split words only when necessary.
                if ((strList.Count + (int)htAddress["NumAddressLines"]) <= m_AddressLabelMaxLines)
                {
                    htAddress.Add(strItemName, strList);
                    htAddress["NumAddressLines"] = (int)htAddress["NumAddressLines"] + strList.Count;
                }
                else
                {
                    htAddress.Add(strItemName, slSkip);
                    m_Log.LogWarn("Address Label contained more than the maximum number of lines which is {0}.", m_AddressLabelMaxLines.ToString());
                    WriteTrace("Address Label contained more than the maximum number of lines which is " + m_AddressLabelMaxLines.ToString(), MsgPrio.Warning);
                    return false;
                }
            }
            catch (Exception ex)
            {
                m_Log.LogErr("Exception occurred while adding lines to the address label. {0}", ex.ToString());
                WriteTrace("Exception occurred while adding lines to the address label. " + ex.ToString(), MsgPrio.Alarm);
                success = false;
            }
            return success;
        }

        private bool PrintAddress(Hashtable contents, string layout, int copies)
        {
            bool success = false;
            try
            {
                // Same create-then-print sequence as PrintLabel. The error logs add the OrderId
                // that GetAddressLabelItems puts in the table.
                WriteTrace("Enter create Address Label using layout: " + layout, MsgPrio.Detail);
                m_RPrinter.Language = m_Language;
                m_RPrinter.Copies = copies;
                m_RPrinter.ReceiptLayoutDataStore = layout;
                if (m_RPrinter.CreateReceipt(contents))
                {
                    DWriteTrace("Created Address Label contents.", MsgPrio.Detail);
                    if (m_RPrinter.PrintReceipt())
                    {
                        WriteTrace("Print Address Label returned true.", MsgPrio.Detail);
                        success = true;
                    }
                    else
                    {
                        WriteTrace("There was a problem printing the Address Label. ", MsgPrio.Alarm);
                        m_Log.LogErr("There was a problem printing the Address Label for Order {0}", contents["OrderId"].ToString());
                    }
                }
                else
                {
                    WriteTrace("There was a problem with Create Address Label.", MsgPrio.Alarm);
                    m_Log.LogErr("There was a problem with Create Address Label for Order {0}", contents["OrderId"].ToString());
                }
            }
            catch (Exception ex)
            {
                WriteTrace("Exception occurred while trying to print the address label. " + ex.ToString(), MsgPrio.Alarm);
                m_Log.LogErr("Exception occurred while printing an address label for order {0}. {1}", contents["OrderId"].ToString(), ex.ToString());
            }
            return success;
        }

        private List<string> GetProductIds(IRow order, FulfilledOn service)
        {
            // Splits the order's products by service level: KIOSK_ONLY takes level 1, and
            // APEX_ONLY takes every other level, including -1 when the level is missing or not an
            // int. Example: levels 1, 2 and missing give one kiosk id and two APEX ids. Products
            // without FulfilledProductIdentifier are left out of both.
            List<string> lisMyProductIdentifiers = new List<string>();
            
            WriteTrace("GetProductIds -----------------------------" + service, MsgPrio.Detail);

            try
            {
                IRowCollection productCollection = (IRowCollection)order.GetChild("ProductCollection");
                IRow[] psRows = productCollection.GetRows(true);
                
                foreach (IRow psRow in psRows)
                {
                    string target = SafeGetString(psRow, "FulfilledProductIdentifier", null) ;
                    int serviceLevel = SafeGetInt(psRow, "serviceLevel",-1);
                    if (target != null)
                    {
                        WriteTrace( "found: " + target +" sl= "+serviceLevel ,MsgPrio.Detail);
                        try
                        {

                            // Convert.ToInt16 throws for values outside the short range, so such a
                            // product is traced and left out of both lists.
                            int lvl = System.Convert.ToInt16(serviceLevel);
                            if ((service == FulfilledOn.KIOSK_ONLY) && (lvl == 1))
                            {
                                WriteTrace("Add product ID: " + target + " to Kiosk only list", MsgPrio.Chatty);
                                lisMyProductIdentifiers.Add(target);
                            }
                            if ((service == FulfilledOn.APEX_ONLY) && (lvl != 1))
                            {
                                {
                                    WriteTrace("Add product ID: " + target + " to Apex only list", MsgPrio.Chatty);
                                    lisMyProductIdentifiers.Add(target);
                                }
                            }

                        }
                        catch
                        { 
                            WriteTrace("Service level is not an int! ", MsgPrio.Alarm);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                m_Log.LogErr("Exception thrown in GetProductIds: {0}", ex.ToString());
                WriteTrace("Exception thrown in GetProductIds:" + ex.ToString(), MsgPrio.Alarm);
            }

            DWriteTrace("GetProductIds ------------------------", MsgPrio.Detail);
            return lisMyProductIdentifiers;
        }
    }
}
