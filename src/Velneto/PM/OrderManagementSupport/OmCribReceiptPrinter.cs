/*
 * Prints the customer receipt for a CRIB order. The constructor stores the request id, vendor
 * order number and COS file name. It also takes the POS singleton, but only when local pricing is
 * configured off. PrintReceipt opens an optional POS transaction and resolves the database order
 * id from the crib service. It then builds a shopping cart from the COS file, falling back to the
 * database, and builds pricing calculators. It prints a primary receipt and, when split receipts
 * are on, a secondary receipt on the first enabled receipt printer. That printer is located lazily
 * and cached in _printer. The POS transaction is voided at the end.
 */
using BravoNex;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.COSOrderConverter;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.CriticalPathSolutions;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.ShoppingCart;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.PM.OrderManagementSupport
{
    public class OmCribReceiptPrinter
    {
        private String _requestId;
        private String _cosXmlFile;
        private String _vendorOrderNumber;
        /// <summary>
        /// Set by PrintReceipt before the cart and pricing lookups that read it. It holds -1 if the
        /// crib service lookup throws.
        /// </summary>
        private int _orderID;
        private String _consumerID;

        /// <summary>
        /// Cached by MyReceiptPrinter. It stays null until an enabled receipt printer device is
        /// found.
        /// </summary>
        protected IReceiptPrinter _printer;
        private LoggingHelper _log;
        private RetailerPOSCommands _retailerPOS;

        public OmCribReceiptPrinter(OmCribInfo cribInfo)
        {
            _requestId = cribInfo.RequestID;
            _cosXmlFile = cribInfo.CosFileName;
            _vendorOrderNumber = cribInfo.VendorOrderNumber;
            _consumerID = cribInfo.CustomerID;

            _log = new LoggingHelper("OmCribReceiptPrinter");
            _log.LogInfo("Constructor");

            _retailerPOS = null;

            // Cfg.GetBool defaults to true, so a POS connection is used only when the
            // UseLocalPricing setting exists and is false.
            if (Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true) == false)
            {
                _retailerPOS = RetailerPOSCommands.GetSingleton();
            }
        }

        /// <summary>
        /// Leaves _consumerID unset, so the receipt's "crib-consumerid" entry is null when this
        /// constructor is used.
        /// </summary>
        public OmCribReceiptPrinter(String requestId, String vendorOrderNum, String cosXmlFile)
        {
            _requestId = requestId;
            _cosXmlFile = cosXmlFile;
            _vendorOrderNumber = vendorOrderNum;

            _log = new LoggingHelper("OmCribReceiptPrinter");
            _log.LogInfo("Constructor");

            _retailerPOS = null;

            if (Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true) == false)
            {
                _retailerPOS = RetailerPOSCommands.GetSingleton();
            }
        }
        /// <summary>
        /// Returns false when the printer is disabled, on any exception, or when no receipt was
        /// attempted because both totals were zero. When both receipts print, the result reflects
        /// only the secondary one.
        /// </summary>
        public Boolean PrintReceipt(BravoNex.IEKCRetailCribManager2 thecribService)
        {
            Boolean result = false;
            bool posTransactionStarted = false;
            try
            {
                if (ReceiptSettingHelper.PrinterEnabled)
                {
                    if (_retailerPOS != null)
                    {
                        try
                        {
                            // A transaction that starts is always voided in the finally block,
                            // whether or not printing succeeds. A failure here is only logged, and
                            // printing continues without POS.
                            posTransactionStarted = _retailerPOS.StartTransaction();
                            if (posTransactionStarted == false)
                            {
                                string error = "POS StartTransaction failed: " +
                                    _retailerPOS.GetLastErrorDetail();
                                _log.LogErr(error);
                            }
                        }
                        catch (Exception px)
                        {
                            _log.LogErr("POS StartTransaction exception: " + px.ToString());
                        }
                    }

                    try
                    {
                        // This must run before MyShoppingCart and GetCustomPrefixProductTotal,
                        // because both read _orderID.
                        _orderID = thecribService.get_RPOrderId(_requestId);
                    }
                    catch (Exception)
                    {
                        _orderID = -1;
                    }

                    PricingHelper pricingHelper = new PricingHelper();
                    IShoppingCart shoppingCart = MyShoppingCart;

                    pricingHelper.ShoppingCart = shoppingCart;

                    // The keys in this table are read by the receipt printer when it builds the
                    // layout. Each key can be added only once, so changes later in this method
                    // need Remove then Add.
                    Hashtable receiptAdditionalInfo = new Hashtable();
                    receiptAdditionalInfo.Add("shopping-cart", shoppingCart);
                    receiptAdditionalInfo.Add("pricing-helper", pricingHelper);
                    receiptAdditionalInfo.Add("crib-vendorOrderNumber", _vendorOrderNumber);
                    receiptAdditionalInfo.Add("database-orderid", _orderID);
                    receiptAdditionalInfo.Add("crib-consumerid", _consumerID);
                    receiptAdditionalInfo.Add("secondary-receipt", false);

                    // Reading MyReceiptPrinter selects the device on first use. If no enabled
                    // printer exists, it returns null, and this assignment throws into the outer
                    // catch.
                    if (OmUtil.isN2ROrder(_orderID))
                    {
                        MyReceiptPrinter.ReceiptLayoutDataStore = "KpkN2RReceiptLayoutFile";
                    }
                    else
                    {
                        MyReceiptPrinter.ReceiptLayoutDataStore = "KpkCRIBReceiptLayoutFile";
                    }
                    MyReceiptPrinter.Copies = 1;

                    // Returns zero unless split receipts are enabled. Otherwise it is the sum of
                    // the split products' priced accessory lines.
                    decimal splitPrefixTotal = GetCustomPrefixProductTotal();

                    receiptAdditionalInfo.Add("split-product-total", splitPrefixTotal);

                    // With split receipts enabled, passing false builds a calculator that excludes
                    // the split product ids. The primary receipt therefore omits the products that
                    // go on the secondary receipt.
                    PricingCalculator originalReceiptPricingCalculator =
                        GetPricingCalculator(_orderID, false);

                    receiptAdditionalInfo.Add("pricing-calculator", originalReceiptPricingCalculator);

                    // Get the total amount, which already excludes the custom prefixes.
                    // If the result is greater than zero, then create the receipt with the
                    // new pricing calculator.
                    String dummy1 = "";
                    String dummy2 = "";
                    String dummy3 = "";
                    int dummy4 = 0;
                    decimal dummy5 = new decimal(0);
                    decimal dummy6 = new decimal(0);
                    decimal productTotal = new decimal(0);
                    // Only productTotal is used, and the other outputs are discarded. If
                    // GetPricingCalculator returned null, this call throws and the outer catch
                    // returns false.
                    originalReceiptPricingCalculator.GetLineItem(
                        eLineType.eLineTypeTotal,
                        0,
                        out dummy1,
                        out dummy2,
                        out dummy3,
                        out dummy4,
                        out dummy5,
                        out dummy6,
                        out productTotal);

                    if (productTotal > 0)
                    {
                        result = MyReceiptPrinter.CreateReceipt(receiptAdditionalInfo);
                        if (result)
                        {
                            result = MyReceiptPrinter.PrintReceipt();
                        }
                    }

                    // First bit's 'sent' to printer, now if we are printing the split receipt, do 
                    // the necessary stuff to create that one on top
                    if (ReceiptSettingHelper.PrintSplitReceipt && splitPrefixTotal > 0)
                    {
                        // Hashtable.Add throws on an existing key, so the flag is removed before
                        // being re-added as true.
                        receiptAdditionalInfo.Remove("secondary-receipt");
                        receiptAdditionalInfo.Add("secondary-receipt", true);

                        receiptAdditionalInfo.Remove("pricing-calculator");

                        // Passing true builds a calculator restricted to the split product ids.
                        originalReceiptPricingCalculator =
                            GetPricingCalculator(_orderID, true);
                        receiptAdditionalInfo.Add("pricing-calculator", originalReceiptPricingCalculator);

                        result = MyReceiptPrinter.CreateReceipt(receiptAdditionalInfo);
                        if (result)
                        {
                            result = MyReceiptPrinter.PrintReceipt();
                        }
                    }
                }
            }
            catch (Exception x)
            {
                result = false;
                _log.LogErr("ERROR in PrintReceipt: {0}", x.ToString());
            }
            finally
            {
                if (posTransactionStarted)
                {
                    try
                    {
                        // The transaction is only held open around printing and is never committed
                        // here. Failures are logged but do not change the result.
                        bool rslt = _retailerPOS.VoidTransaction();
                        if (rslt == false)
                        {
                            string error = "POS VoidTransaction failed: " +
                                _retailerPOS.GetLastErrorDetail();
                            _log.LogErr(error);
                        }
                        posTransactionStarted = false;
                    }
                    catch (Exception px)
                    {
                        _log.LogErr("POS VoidTransaction exception: " + px.ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A new cart is built on every read. Returns null if both the COS conversion and the
        /// database load fail.
        /// </summary>
        private IShoppingCart MyShoppingCart
        {
            get
            {
                IShoppingCart cart = null;
                String[] prefixes = { "4x6-zalsalio-summary-card" };
                try
                {
                    ICOSOrderConverter2 cosOrderConverter = null;
                    cosOrderConverter = new COSOrderConverter();

                    // All converter options must be set before GetCOSFileData reads the file, and
                    // CreateShoppingCart is called only after a successful read.
                    if (cosOrderConverter.Init())
                    {
                        cosOrderConverter.SetPropertyValue(
                            PROPERTY_KEYS.PROP_KEY_MEDIA_THERMAL_NAME_OPTION,
                            "thermal");
                        cosOrderConverter.SetPropertyValue(
                            PROPERTY_KEYS.PROP_KEY_HIRES_ALBUM_NEW_OPTION,
                            false);
                        cosOrderConverter.SetPropertyValue(
                            PROPERTY_KEYS.PROP_KEY_ALBUM_FRAME_OPTION_VALUE,
                            prefixes);
                        cosOrderConverter.SetPropertyValue(
                            PROPERTY_KEYS.PROP_KEY_MEDIA_SOURCE,
                            "CRIB");
                        object theValue = 0;
                        cosOrderConverter.SetPropertyValue(
                            PROPERTY_KEYS.PROP_KEY_APP_MODE,
                            theValue);
                        int returnCode = cosOrderConverter.GetCOSFileData(_cosXmlFile);
                        if (returnCode == (int)COS_CONVERTER_ERROR_CODES.COS_CONVERTER_SUCCESS)
                        {
                            if (UserModeSettings.IsEnabled("UM_INTERNET_TO_PRINT_PRICING_ENABLED"))
                            {
                                ((ICOSOrderConverter3)(object)cosOrderConverter).SetCustomData(0,
                                    "product.Modifier.InternetSource",
                                    "InputAttribute-Internet");
                            }
                            cart = (IShoppingCart)cosOrderConverter.CreateShoppingCart();
                        }
                    }
                }
                catch (Exception x)
                {
                    _log.LogErr("ERROR in MyShoppingCart: {0}", x.ToString());
                }

                // If something went wrong doing the COS conversion, we'd like to try to load up
                // the order from the database
                if (cart == null)
                {
                    Velneto.RetailPlatform.ShoppingCart.ShoppingCart cartTmp = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
                    try
                    {
                        if (cartTmp.LoadFromOrderSynchronously(_orderID))
                        {
                            cart = cartTmp;
                        }
                    }
                    catch (Exception x1)
                    {
                        _log.LogErr("ERROR in MyShoppingCart: {0}", x1.ToString());
                    }
                }
                return cart;
            }
        }

        private IReceiptPrinter MyReceiptPrinter
        {
            get
            {
                // Selection is retried on each read while no printer has been found. Language is
                // set only once, when the printer is first created.
                if (_printer == null)
                {
                    SelectReceiptPrinter();

                    if (_printer != null)
                    {
                        _printer.Language = Languages.Primary;
                    }
                }

                return _printer;
            }
        }

        private void SelectReceiptPrinter()
        {
            try
            {
                DeviceManager devMngr = DeviceManager.Instance;
                // The DeviceManager is asked for every IReceiptPrinterDevice. An empty result is
                // logged as a warning and leaves _printer null.
                IDevice[] devs = devMngr.GetDevices(typeof(IReceiptPrinterDevice));
                if (devs.Length < 1)
                {
                    _log.LogWarn("No receipt printers found");
                    return;
                }

                IReceiptPrinterDevice tmpPrintDevice = null;
                // The first device whose enabler is enabled wins, and later devices are not
                // checked. If none is enabled, _printer stays null and no warning is logged.
                for (int i = 0; i < devs.Length; ++i)
                {
                    tmpPrintDevice = ((IReceiptPrinterDevice)devs[i]);

                    DeviceHelper devHlpr = new DeviceHelper();

                    if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled(
                        devHlpr.GetDeviceEnabler(tmpPrintDevice.DeviceName)))
                    {
                        _printer = new ReceiptPrinter();
                        _printer.ReceiptPrinterDevice = tmpPrintDevice;
                        break;
                    }
                }
            }
            catch (Exception x)
            {
                _log.LogErr("ERROR in SelectReceiptPrinter: {0}", x.ToString());
            }
        }

        private PricingCalculator GetPricingCalculator(int orderID, bool secondReceipt)
        {
            PricingCalculator pricingCalc = null;

            try
            {
                pricingCalc = new PricingCalculator();
                // Prices are rounded to two decimal places and exclude tax.
                pricingCalc.CurrencyMode = eCurrencyMode.eCurrencyModeUserSelection;
                pricingCalc.DoNotTaxWhenCurrencyModeIsUnits = true;
                pricingCalc.DecimalPlaces = 2;
                pricingCalc.PricesIncludeTax = false;
                pricingCalc.TaxEverything = false;

                DatabaseOrderAccessor myData = new DatabaseOrderAccessor();

                if (ReceiptSettingHelper.PrintSplitReceipt)
                {
                    // The configured id list is split on commas; for example, "A,B" becomes
                    // ["A","B"]. The ids are not trimmed, so "A, B" yields " B".
                    String prefixIds = ReceiptSettingHelper.ProductIdsForSplitReceipt;
                    char[] sep = { ',' };
                    List<String> idNumbers = new List<string>(prefixIds.Split(sep));

                    // With secondReceipt false, the listed ids are excluded. With true, only the
                    // listed ids are included. The two receipts therefore split the completed
                    // products between them.
                    eFilterType filterType = secondReceipt ?
                        eFilterType.eFilterTypeInclude : eFilterType.eFilterTypeExclude;

                    myData.InitFromOrder(
                        orderID,
                        eProductStage.eProductStageComplete,
                        filterType,
                        idNumbers);
                }
                else
                {
                    // Without split receipts, every completed product is priced.
                    myData.InitFromOrder(
                        orderID,
                        eProductStage.eProductStageComplete);
                }
                pricingCalc.InitFromOrder(myData);
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while initializing the pricing calculator for order with id" +
                    " = {0}. {1}", orderID, x.ToString());
                // A null return is passed to callers. GetCustomPrefixProductTotal turns it into
                // zero through its own catch, and PrintReceipt fails through its outer catch.
                pricingCalc = null;
            }

            return pricingCalc;
        }

        private decimal GetCustomPrefixProductTotal()
        {
            decimal result = new decimal(0);
            if (ReceiptSettingHelper.PrintSplitReceipt == false)
            {
                return new decimal(0);
            }

            PricingCalculator splitCalc =
                GetPricingCalculator(_orderID, true);

            String pdtAccSkuOrPartNum = "";
            String pdtAccDesc = "";
            String accountingInfo = "";
            int qty = 0;
            decimal unitPrice = new decimal(0);
            decimal discount = new decimal(0);
            decimal extPrice = new decimal(0);

            try
            {
                // Only accessory lines are summed. If splitCalc is null, this throws, and the
                // catch returns zero.
                long numOfAccLines =
                    splitCalc.GetNumLineItems(eLineType.eLineTypeAccessory);

                for (int j = 0; j < numOfAccLines; j++)
                {
                    splitCalc.GetLineItem(
                        eLineType.eLineTypeAccessory,
                        j,
                        out pdtAccSkuOrPartNum,
                        out pdtAccDesc,
                        out accountingInfo,
                        out qty,
                        out unitPrice,
                        out discount,
                        out extPrice);

                    // A line counts only if it has a nonzero unit price or discount. For example,
                    // qty 2 at 2.50 adds an extPrice of 5.00, while a line with unit price 0 and
                    // no discount is skipped.
                    if ((new decimal(0)) != unitPrice || (new decimal(0)) != discount)
                    {
                        result += extPrice;
                    }
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while getting pricing data from the pricing" +
                    " calculator. {0}", x.ToString());
                // On any failure the result is reset to zero, which stops the secondary receipt
                // from printing.
                result = new decimal(0);
            }

            return result;
        }
    }
}
