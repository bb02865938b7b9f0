/*
 * Builds and submits one printer test or calibration order. Each public entry point picks a
 * product name from PrinterSetupSettings and calls setParameters, which fills fields that
 * CreateProduct and CreateDuplexProducts read later: logical name, target paths, text holes and
 * values, service level and side heads. For that reason setParameters has to run before
 * simplePrint. simplePrint fills a shopping cart with either one product or a side A and side B
 * pair, then converts the cart to an order. Completion arrives through the cart's
 * OnConvertToOrderEvent handler, which restores the image enhancement mode, starts the order with
 * the current recipe and raises OnOrderCreated with the order ID, or -1 on failure.
 */
using System;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.SimplePrint
{
    /// <summary>
    /// Receives the ID of the created order, or -1 when conversion or starting the order failed.
    /// </summary>
    public delegate void OrderCreatedHandler(int orderID);
    /// <summary>
    /// Entry points for a test print and three kinds of calibration print; the outcome of each is
    /// reported through OnOrderCreated, not through a return value.
    /// </summary>
    public interface ISimplePrint
    {
        void simplePrintTest();

        void simplePrintCalVisual();
        void simplePrintCalCloseLoop();
        /// <summary>
        /// Unlike the other calibration calls, the image target path is supplied by the caller
        /// instead of being read from settings.
        /// </summary>
        void simplePrintCalInstrumented(string targetPath);


        event OrderCreatedHandler OnOrderCreated;
    }

    /// <summary>
    /// An instance keeps its fields between calls, so values set by one call, such as the duplex
    /// mode or text holes, remain in place for the next call on the same object.
    /// </summary>
    public class SimplePrintObject : ISimplePrint
    {
        #region fields
        #region private consts
        /// <summary>
        /// Cfg section under which the recipe path keys are looked up.
        /// </summary>
        private const string CALIBRATE_PRIVATE_ROOT = "CalibrationPrivate\\";
        private const string RECIPE_CALIBRATE_VAL = "CalibrationRecipePath";
        /// <summary>
        /// The calibration key is the fallback that setupRecipe uses when a requested key is empty
        /// or absent.
        /// </summary>
        private const string RECIPE_TESTPRINT_VAL = "TestPrintRecipePath";

        // Get duplex pattern && page side.
        private const string PRODUCT_TEXT_HOLE_SERIAL_NUMBER = "SerialNumber";
        /// <summary>
        /// Compared against the textholename column of text hole rows.
        /// </summary>
        private const string PRODUCT_TEXT_HOLE_PRODUCT_SIDE = "ProductSide";
        /// <summary>
        /// Property name queried in ProductDestinationPropertyCollection to get the side and head
        /// pattern.
        /// </summary>
        private const string PRODUCT_DESTINATION_PROPERTY_DUPLEX_PRINTING_PATTERN = "DuplexPrintingPattern";

        // Duplex Product Attributes
        private const string PRODUCT_ATTRIBUTE_DUPLEX_PRINT_SIDE_AND_HEAD = "DuplexPrintSideAndHead";
        /// <summary>
        /// Attribute names written onto each duplex product by SetDuplexAttributes.
        /// </summary>
        private const string PRODUCT_ATTRIBUTE_MEDIA_SURFACE = "mediasurface";
        private const string PRODUCT_ATTRIBUTE_DUPLEX_MODE = "DuplexMode";

        // Duplex media surface properties
        private const MediaSurface _DuplexProductMediaSurface = MediaSurface.Duplex;
        #endregion

        // event handling
        private OrderCreatedHandler OnOrderCreatedEvent;
        /// <summary>
        /// Cart for the conversion in progress; the completion handler detaches from it and sets it
        /// to null.
        /// </summary>
        private Velneto.RetailPlatform.ShoppingCart.ShoppingCart myCart;
        /// <summary>
        /// Enhancement mode saved before printing and restored either when conversion completes or
        /// when simplePrint catches an exception.
        /// </summary>
        private string originalOnRampEnhanceMode;
        private LoggingHelper _logger;
        private IBOFactory _BOFactory;
        /// <summary>
        /// The following fields are filled by setParameters and then read while products are built.
        /// </summary>
        private string logicalName = "";
        private string productName = "";
        private string targetPathTest = "";
        private string targetPathVisual = "";
        private string targetPathCloseLoop = "";
        private string localLUTPath = "";
        /// <summary>
        /// Parallel arrays: textValues[i] is the text for hole textHoles[i]. Only SerialNumber
        /// entries are assigned, so values for other holes stay null.
        /// </summary>
        private string[] textHoles = new string[] { };
        private string[] textValues = new string[] { };

        //order attribute
        private string _originatingClientValue = "SimplePrintObject";
        /// <summary>
        /// Attribute name under which _originatingClientValue is stored on the cart.
        /// </summary>
        private string _originatingClientBoFieldName = "originatingclient";
        /// <summary>
        /// Property name queried to read the service level for this destination.
        /// </summary>
        private string _keyTestPrintServiceLevel = "TestPrintServiceLevel";
        /// <summary>
        /// Replaced on each setParameters call, either by the stored property or by
        /// DEFAULT_SERVICE_LEVEL.
        /// </summary>
        private int _serviceLevel = 1;
        private int DEFAULT_SERVICE_LEVEL = 1;
        /// <summary>
        /// Default side and head codes; these are overwritten only when a DuplexPrintingPattern
        /// property is found.
        /// </summary>
        private string _strSideAHead = "A1";
        private string _strSideBHead = "B2";
        /// <summary>
        /// Passed as the DuplexMode attribute string; set to "true" by the test and instrumented
        /// calls.
        /// </summary>
        private string _strDuplexMode = "false"; //default single page mode

        // Used to determine the proper recipe to send to the printer
        // Value "GreetingCardTest" is used in the simplePrint() method
        private string _operationType = "";

        // Applies to 8x10 G card 
        private int greetingCardTestPrintQuantity = 1;

        // Recipe in use
        private string _currentRecipe = "";

        /// <summary>
        /// Explicit accessors store handlers in the private delegate so the completion handler can
        /// null-check and invoke it directly.
        /// </summary>
        public event OrderCreatedHandler OnOrderCreated
        {
            add
            {
                OnOrderCreatedEvent += value;
            }
            remove
            {
                OnOrderCreatedEvent -= value;
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves _operationType empty, so every operation-type comparison falls through to its
        /// default branch.
        /// </summary>
        public SimplePrintObject()
        {
            _logger = new LoggingHelper("SimplePrintObject");
        }
        /// <summary>
        /// OperationType is compared exactly against "GreetingCardTest" and "BlankTest". Because
        /// Equals is called on it, a null value would throw on the first comparison.
        /// </summary>
        public SimplePrintObject(string OperationType)
        {
            _operationType = OperationType;
            _logger = new LoggingHelper("SimplePrintObject");
        }
        #endregion

        #region ISimplePrint implementation
        /// <summary>
        /// The order of calls matters: setParameters resets the recipe to the calibration default,
        /// and the later setupRecipe call replaces it with the test print recipe.
        /// </summary>
        public void simplePrintTest()
        {
            if (_operationType.Equals("GreetingCardTest"))
            {
                productName = PrinterSetupSettings.Instance.PrinterGreetingCardTestProductName;
            }
            else
            {
                productName = PrinterSetupSettings.Instance.PrinterProductName;
            }

            setParameters();
            _strDuplexMode = "true";

            // setup the test print recipe
            setupRecipe(RECIPE_TESTPRINT_VAL);
            try
            {
                simplePrint(targetPathTest, "TestImage");
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                throw ex;
            }
        }


        /// <summary>
        /// An empty visual product setting falls back to the general product name. The recipe stays
        /// the calibration default set by setParameters.
        /// </summary>
        public void simplePrintCalVisual()
        {
            string visualCalProd = PrinterSetupSettings.Instance.PrinterVisualProductName;
            if (visualCalProd.Length > 0) productName = visualCalProd;
            else productName = PrinterSetupSettings.Instance.PrinterProductName;
            setParameters();

            try
            {
                // The input type string is handed to FileImageSource together with the target
                // path.
                simplePrint(targetPathVisual, "CalImageCM");
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same pattern as the visual calibration, but uses the closed-loop product and
        /// target path.
        /// </summary>
        public void simplePrintCalCloseLoop()
        {
            string clCalProd = PrinterSetupSettings.Instance.PrinterClosedLoopProductName;
            if (clCalProd.Length > 0) productName = clCalProd;
            else productName = PrinterSetupSettings.Instance.PrinterProductName;

            setParameters();
            try
            {
                simplePrint(targetPathCloseLoop, "CalImageCM");
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                throw ex;

            }
        }

        public void simplePrintCalInstrumented(string targetPathInstrumented)
        {
            string instCalProd = PrinterSetupSettings.Instance.PrinterInstrumentedProductName;
            if (instCalProd.Length > 0) productName = instCalProd;
            else productName = PrinterSetupSettings.Instance.PrinterProductName;
            setParameters();
            _strDuplexMode = "true";
            // Clears the arrays that setParameters just filled, so CreateProduct sets no text
            // holes for this print.
            textHoles = new string[] { };
            textValues = new string[] { };

            try
            {
                simplePrint(targetPathInstrumented, "CalImage");
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                throw ex; ;

            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted filter literal; for example
        /// A'B becomes A''B. A null value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Has three stages. A failure in the first stage is logged and rethrown. Failures in the
        /// second or third stage are only logged, so the affected fields keep their earlier or
        /// default values.
        /// </summary>
        private void setParameters()
        {
            try
            {
                // Resets the recipe to the calibration default. Callers that need a different
                // recipe must call setupRecipe afterwards.
                setupRecipe("");

                this.logicalName = PrinterSetupSettings.Instance.PrinterLogicalName;
                if (_operationType.Equals("BlankTest"))
                {
                    this.targetPathTest = PrinterSetupSettings.Instance.PrinterBlankTestTargetPath;
                }
                else if (_operationType.Equals("GreetingCardTest"))
                {
                    this.targetPathTest = PrinterSetupSettings.Instance.PrinterTestTargetPath;
                }
                else
                {
                    this.targetPathTest = PrinterSetupSettings.Instance.PrinterTestTargetPath;
                }
                this.targetPathVisual = PrinterSetupSettings.Instance.PrinterVisualCalTargetPath;
                this.targetPathCloseLoop = PrinterSetupSettings.Instance.PrinterCloseLoopCalTargetPath;
                // A local LUT path is kept only for printer name "6400"; for every other printer
                // it is cleared.
                if (PrinterSetupSettings.Instance.PrinterName.Equals("6400"))
                    this.localLUTPath = PrinterSetupSettings.Instance.PrinterLocalLUTPath;
                else
                    this.localLUTPath = "";
            }
            catch (Exception ex)
            {
                this._logger.LogErr("Can't setup the simple print job. " + ex.Message);
                throw ex;
            }
            try
            {
                // The factory is created lazily on first use and reused by later calls.
                if (null == this._BOFactory)
                {
                    this._BOFactory = new BOFactory();
                }
                // Text holes are queried only for the listed printer names. For any other printer
                // the arrays keep whatever they already held, which is empty on a new object.
                if (PrinterSetupSettings.Instance.PrinterName.Equals("6800") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("7000") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("7010") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("305") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("4000") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("4600") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("8110") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("8800") ||
                    PrinterSetupSettings.Instance.PrinterName.Equals("8810"))
                {
                    IRowCollectionBase rowCol = (IRowCollectionBase)this._BOFactory.GetBO("TextHoleToProductXRefCollection");
                    // For product X the filter is productidentifier = 'X' AND isconsumertexthole =
                    // 1, and the rows come back ordered by textholenumber.
                    string filter = "productidentifier = '" + EscapeFilterValue(this.productName) + "' AND isconsumertexthole = 1";
                    IRow[] rowsRet = rowCol.GetRows(true, filter, "textholenumber");
                    // When no rows match, the arrays are not replaced.
                    if (null != rowsRet && 1 <= rowsRet.Length)
                    {
                        this.textHoles = new string[rowsRet.Length];
                        this.textValues = new string[rowsRet.Length];
                        for (int i = 0; i < rowsRet.Length; i++)
                        {
                            this.textHoles[i] = (string)(rowsRet[i])["textholename"];
                            // Only the serial number hole gets a value. An empty configured serial
                            // falls back to GetPrinterSerialNumber, and any exception leaves an
                            // empty string.
                            if (this.textHoles[i].Equals(PRODUCT_TEXT_HOLE_SERIAL_NUMBER))
                            {
                                try
                                {
                                    this.textValues[i] = PrinterSetupSettings.Instance.PrinterSerialNumber;
                                    if (string.IsNullOrEmpty(this.textValues[i]))
                                    {
                                        this.textValues[i] = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
                                    }
                                }
                                catch (Exception)
                                {
                                    this.textValues[i] = "";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A query failure is logged and setParameters continues.
                this._logger.LogErr("Can't get the text hole name. " + ex.Message);
            }


            try
            {
                IRowCollectionBase rowCol = (IRowCollectionBase)this._BOFactory.GetBO("ProductDestinationPropertyCollection", true);
                StringBuilder sb = new StringBuilder();
                // For logical name P the filter reads (destination = 'P' AND propertyname =
                // 'TestPrintServiceLevel').
                sb.Append("(destination = '" + EscapeFilterValue(this.logicalName) + "' AND ");
                sb.Append("propertyname = '");
                sb.Append(this._keyTestPrintServiceLevel);
                sb.Append("')");
                IRow[] rowsRet = rowCol.GetRows(true, sb.ToString());
                if (null != rowsRet && 0 < rowsRet.Length)
                {
                    // Uses the first matching row. A non-numeric value throws from
                    // Convert.ToInt32, which jumps to the catch below and skips the duplex pattern
                    // lookup.
                    _serviceLevel = Convert.ToInt32((string)(rowsRet[0])["PropertyValue"]);
                }
                else
                {
                    _serviceLevel = DEFAULT_SERVICE_LEVEL;
                }

                // Get duplex printing pattern.
                sb = new StringBuilder();
                sb.Append("(destination = '" + EscapeFilterValue(this.logicalName) + "' AND ");
                sb.Append("propertyname = '" + PRODUCT_DESTINATION_PROPERTY_DUPLEX_PRINTING_PATTERN + "')");
                rowsRet = rowCol.GetRows(true, sb.ToString());
                // With no matching row, both side heads keep their current values.
                if (null != rowsRet && 0 < rowsRet.Length)
                {
                    string propertyValue = (string)(rowsRet[0])["PropertyValue"];
                    // For a stored value of A1B2, 'A' is at 0, giving "A1", and 'B' is at 2,
                    // giving "B2". If a letter is missing or is the final character, Substring
                    // throws, the catch below logs it, and any side already assigned keeps its new
                    // value.
                    int index = propertyValue.IndexOf('A');
                    _strSideAHead = propertyValue.Substring(index, 2);
                    index = propertyValue.IndexOf('B');
                    _strSideBHead = propertyValue.Substring(index, 2);
                    this._logger.LogInfo("From ProductDestinationProperty table for {0}, page side and print head configuration is {1} and {2}.", logicalName, _strSideAHead, _strSideBHead);
                }
            }
            catch (Exception ex)
            {
                // Service level and duplex pattern failures share this single log entry.
                this._logger.LogErr("Can't get the service level or the duplex printing pattern. " + ex.Message);
            }
        }


        // When recipeCfgVal (settings.cfg val) is empty or has no value, refer to default path
        // Default path (below) is used for load/unload/calibration, CMYAI, and CMYAI+ recipes.
        // Recipe specific path is for Printer Auto Align.
        private void setupRecipe(string recipeCfgVal)
        {
            // Any configuration error is logged at info level, and _currentRecipe keeps its
            // previous value.
            try
            {
                string recipePath = "";
                // The requested key is used only when it is non-empty and present; otherwise the
                // calibration key is read, with an empty string as its default.
                if (!string.IsNullOrEmpty(recipeCfgVal) && Cfg.ValueExists(CALIBRATE_PRIVATE_ROOT, recipeCfgVal))
                {
                    recipePath = Cfg.GetString(CALIBRATE_PRIVATE_ROOT, recipeCfgVal);
                }
                else
                {
                    recipePath = Cfg.GetString(CALIBRATE_PRIVATE_ROOT, RECIPE_CALIBRATE_VAL, "");
                }

                // Expand the path before assignment
                _currentRecipe = PathAccessor.Qualify(recipePath);
                // Logs the expanded path, so the logged value is the one actually passed to the
                // flow controller later.
                _logger.LogInfo("setupRecipe: Using recipe [{0}]", _currentRecipe);
            }
            catch (Exception ex)
            {
                _logger.LogInfo("setupRecipe: ERROR [{0}]", ex.Message);
            }
        }


        /// <summary>
        /// Saves the enhancement mode, turns enhancement off, fills a new cart and starts
        /// conversion. Restoring the mode is left to the completion handler, or to the catch block
        /// if an exception is thrown here.
        /// </summary>
        private void simplePrint(string targetPath, string inputType)
        {
            originalOnRampEnhanceMode = ImageSource.OnRampEnhanceMode;
            try
            {
                myCart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
                ImageSource.OnRampEnhanceMode = "none";

                // Duplex product pairs are built for printer names "4000" and "4600" and for the
                // greeting card test. Every other case gets a single product with empty duplex
                // data.
                if (PrinterSetupSettings.Instance.PrinterName.Equals("4000")
                   || PrinterSetupSettings.Instance.PrinterName.Equals("4600") || _operationType.Equals("GreetingCardTest"))
                {
                    if (_operationType.Equals("GreetingCardTest"))
                    {
                        // Each iteration adds a side A and side B pair, so a quantity of 3 puts 6
                        // products in the cart. A quantity of zero or less adds none.
                        greetingCardTestPrintQuantity = PrinterSetupSettings.Instance.GreetingCardTestPrintQuantity;
                        for (int i = 0; i < greetingCardTestPrintQuantity; i++)
                        {
                            CreateDuplexProducts(targetPath, inputType, myCart);
                        }
                    }
                    else
                    {
                        CreateDuplexProducts(targetPath, inputType, myCart);
                    }
                }
                else
                {
                    // Empty duplex data means the ProductSide hole is not filled and the serial
                    // number gets no side suffix.
                    ProductInfo myProduct = CreateProduct(targetPath, inputType, "");
                    myCart.AddProduct(myProduct);
                }

                myCart.SetAttribute(_originatingClientBoFieldName, _originatingClientValue);
                // Subscribes before ConvertToOrder so the completion event reaches the handler,
                // which later unsubscribes itself.
                myCart.OnConvertToOrderEvent += myCart_OnConvertToOrderEvent;
                myCart.ConvertToOrder(null);
            }
            catch (Exception ex)
            {
                // The mode is restored here only on an exception; on a normal run the completion
                // handler restores it.
                ImageSource.OnRampEnhanceMode = originalOnRampEnhanceMode;
                // Wraps only the message text in a new general Exception.
                throw new Exception("Test print failed. " + ex.Message);
            }
        }


        /// <summary>
        /// Builds a product from the image file at targetPath with one input and fills its text
        /// holes. strDuplexData is a side code such as A1, or empty for a single product.
        /// </summary>
        private ProductInfo CreateProduct(string targetPath, string strInputType, string strDuplexData)
        {
            ProductInfo myProduct = null;
            try
            {
                FileImageSource fImageRes = new FileImageSource(targetPath, strInputType);
                InputMedia myMedia = new InputMedia();
                fImageRes.MediaObj = myMedia;
                ImageEdits myEdits = new ImageEdits(fImageRes);
                ProductEdits myProductEdits = new ProductEdits(myEdits);
                myProduct = new ProductInfo(this.productName, this.logicalName);
                myProduct.AddInput(myProductEdits);

                for (int i = 0; i < this.textHoles.Length; i++)
                {
                    // ProductSide receives only the first character of the side code, so A1
                    // becomes A.
                    if (textHoles[i].Equals(PRODUCT_TEXT_HOLE_PRODUCT_SIDE) && strDuplexData.Length > 0)
                    {
                        myProduct.SetText(this.textHoles[i], strDuplexData.Substring(0, 1));
                    }
                    else
                    {

                        // For printer names "4000" and "4600" the serial text gets the side code
                        // appended: serial 123 with A1 gives "123 A1". An empty code gives "123 "
                        // with a trailing space.
                        if (PrinterSetupSettings.Instance.PrinterName.Equals("4000") ||
                        PrinterSetupSettings.Instance.PrinterName.Equals("4600"))
                        {
                            if (textHoles[i].Equals(PRODUCT_TEXT_HOLE_SERIAL_NUMBER))
                            {
                                myProduct.SetText(this.textHoles[i], this.textValues[i] + " " + strDuplexData);
                                continue;
                            }
                        }
                        // Holes other than the serial number receive their textValues entry, which
                        // is null for them.
                        myProduct.SetText(this.textHoles[i], this.textValues[i]);
                    }
                }

                myProduct.NumberOfCopies = 1;
                // Uses the service level read by setParameters, or the default of 1.
                myProduct.SetAttribute("serviceLevel", this._serviceLevel);
            }
            catch (Exception ex)
            {
                // Any failure while building the product is rethrown with its message prefixed.
                throw new Exception("Test print fail. " + ex.Message);
            }

            return myProduct;
        }


        /// <summary>
        ///     This method is used to create the "page 1" (top side) and "page 2" (bottom side) of the calibration products 
        ///      for the test print order.
        /// </summary>
        private void CreateDuplexProducts(string targetPath, string strInputType, Velneto.RetailPlatform.ShoppingCart.ShoppingCart myCart)
        {
            // Side A is added before side B, and both share MultiPageGroupNumber 1. Errors are
            // logged in full and rethrown with the original stack.
            try
            {
                ProductInfo myProduct = CreateProduct(targetPath, strInputType, _strSideAHead);
                // SetDuplexAttributes handles its own errors, so a failure there does not stop the
                // product from being added.
                SetDuplexAttributes(myProduct, _strSideAHead);
                myProduct.NumberOfCopies = 1;
                myProduct.MultiPageGroupNumber = 1;
                myCart.AddProduct(myProduct);

                ProductInfo myProduct2 = CreateProduct(targetPath, strInputType, _strSideBHead);
                SetDuplexAttributes(myProduct2, _strSideBHead);
                myProduct2.NumberOfCopies = 1;
                myProduct2.MultiPageGroupNumber = 1;
                myCart.AddProduct(myProduct2);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while creating products for a duplex printer order. {0}", ex.ToString());
                throw;
            }
        }


        /// <summary>
        ///     Sets attributes of each instance of the product used in the test print.
        /// </summary>
        private void SetDuplexAttributes(ProductInfo prodInfo, string strSideHead)
        {
            // Sets DuplexMode from the shared field, the side and head code, and a media surface
            // that is always Duplex. Errors are logged and not rethrown.
            try
            {
                prodInfo.SetAttribute(PRODUCT_ATTRIBUTE_DUPLEX_MODE, _strDuplexMode);
                prodInfo.SetAttribute(PRODUCT_ATTRIBUTE_DUPLEX_PRINT_SIDE_AND_HEAD, strSideHead);
                prodInfo.SetAttribute(PRODUCT_ATTRIBUTE_MEDIA_SURFACE, _DuplexProductMediaSurface);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while setting duplex product attributes. {0}", ex.ToString());
            }
        }


        /// <summary>
        /// Only the ConvertCompleted event type is handled; every other event type is ignored.
        /// </summary>
        private void myCart_OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
        {
            if (args.EventType == ConvertToOrderEventArgs.ConvertToOrderEventType.ConvertCompleted)
            {
                // restore original settings
                ImageSource.OnRampEnhanceMode = originalOnRampEnhanceMode;
                // Detaching and dropping the cart means a later cart's completion cannot reach
                // this subscription, and the next simplePrint starts with a new cart.
                myCart.OnConvertToOrderEvent -= myCart_OnConvertToOrderEvent;
                myCart = null;

                // A completed conversion that did not succeed is reported as -1, and no order is
                // started.
                if (args.CompletionStatus != ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.Success)
                {
                    //error occur.
                    if (null != OnOrderCreatedEvent)
                    {
                        OnOrderCreatedEvent(-1);
                    }
                    return;
                }

                try
                {
                    int orderID = args.OrderID;
                    // A new flow controller is created and initialised with a component path for
                    // each completed order.
                    CyteRa.ICalbelorFlowController ppp = new CyteRa.CalbelorFlowController();
                    ppp.Init("\\Components\\MISC\\EpxFlowController");

                    // Starts the order with the recipe chosen by setupRecipe during the most
                    // recent setup.
                    ppp.StartOrderWithRecipe(orderID, false, _currentRecipe);

                    // Subscribers learn the order ID only after the order has started
                    // successfully.
                    if (null != OnOrderCreatedEvent)
                    {
                        OnOrderCreatedEvent(orderID);
                    }
                }
                catch (Exception)
                {
                    //error when start order.
                    if (null != OnOrderCreatedEvent)
                    {
                        // A failure to start the order is reported as -1, and the exception is
                        // neither logged nor rethrown.
                        OnOrderCreatedEvent(-1);
                    }
                }
            }
        }
        #endregion
    }
}
