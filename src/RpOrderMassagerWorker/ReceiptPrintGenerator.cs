/*
 * Turns an order into extra system-ordered receipt products. LoadTaskConfiguration loads a
 * template product, a layout store and a destination. DoWork then renders the order's receipt
 * through a receipt printer whose device is an exporter writing files into a per-order scratch
 * folder, and waits for a terminal print event. Each output file is then moved into the order
 * folder as a JPEG, gets a CTS spec written against it, and becomes a new product row with both
 * files attached. ShouldWorkOnOrder decides which orders qualify, and collaborators are created
 * lazily on first use and reused by the instance afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ReceiptPrintExporterDevice;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.RpCommonCode;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// Adds to IMassageOrders and IRequireLanguage the settings and order filter this generator
    /// exposes; in the implementation below the ProductIdentifier and ReceiptLayoutDataStore
    /// setters validate before storing.
    /// </summary>
    public interface IReceiptPrintGenerator : IMassageOrders, IRequireLanguage
    {
        string Destination { get; set; }
        string GenerateCTSFile(string outputDirectory, string backgroundImageFile);
        bool OnlyOnAutoReleasedOrders { get; set; }
        bool OnlyOnNet2RetailOrders { get; set; }
        string ProductIdentifier { get; set; }
        string ReceiptLayoutDataStore { get; set; }
        bool ShouldWorkOnOrder(IRow order);
    }

    public class ReceiptPrintGenerator : IReceiptPrintGenerator
    {
        /// <summary>
        /// These defaults hold until LoadTaskConfiguration overrides them; ThermalReceiptsEnabled
        /// is read once here from the RpOrderMassagerWorker section, defaulting to false, and
        /// LoadTaskConfiguration does not reload it.
        /// </summary>
        public ReceiptPrintGenerator(ILoggingHelper logger)
        {
            Logger = logger;
            this.Language = "English - US";
            this.DestinationMediaType = "lab";
            this.ServiceLevel = 1;
            this.GenOutFilePrefix = "";
            ThermalReceiptsEnabled = Cfg.GetBool("RpOrderMassagerWorker", "ThermalReceiptsEnabled", false);
        }


        #region IMassageOrders Members
        /// <summary>
        /// Renders one order's receipt and appends one product per produced file to the order's
        /// product collection; it returns without changes when ShouldWorkOnOrder rejects the order
        /// or the order has no products.
        /// </summary>
        public void DoWork(int orderId)
        {
            this.Logger.LogInfo("ReceiptPrintGenerator.DoWork(orderId = [{0}]) with product identifier [{1}] and layout datastore [{2}]", orderId, this.ProductIdentifier, this.ReceiptLayoutDataStore);
            if (!this.TaskConfigurationValid)
            {
                throw new InvalidOperationException("ReceiptPrintGenerator.DoWork requires a successful call to LoadTaskConfiguration!");
            }

            IRow orderBo = (IRow)this.Factory.GetBO("Order", orderId);
            if (!this.ShouldWorkOnOrder(orderBo))
            {
                return;
            }

            IRowCollection productCollection = orderBo.GetChild("ProductCollection") as IRowCollection;
            // New rows copy LabOrderId from the last existing product, so an order with zero
            // products is left untouched.
            if (productCollection.RowCount > 0)
            {
                IRow lastProduct = productCollection[productCollection.RowCount - 1];

                // The template spec is parsed once per order; its ReceiptBitmap width and height,
                // in inches, size the exporter's bitmap, and the same parsed model is handed to
                // GenerateCTSFile for every file below.
                CTSFile ctsModel = CTSFile.ReadFile(this.ProductInfoData.SpecFileName);
                ImageFile receiptBitmapModel = ctsModel.FindImageFileWithLabel("ReceiptBitmap");
                this.ReceiptPrintExporter.BitmapWidthInInches = float.Parse(receiptBitmapModel.Width);
                this.ReceiptPrintExporter.BitmapHeightInInches = float.Parse(receiptBitmapModel.Height);

                // Scratch space sits under the order folder, e.g. order 42 with layout store
                // "Layout" uses <root>/Order_42/Layout, where <root> is what PathAccessor.Qualify
                // makes of the placeholder.
                string orderRoot = PathAccessor.Qualify(Path.Combine(@"{customer-assets-root}", "Order_" + orderId));
                string temporaryOutputDir = Path.Combine(orderRoot, this.ReceiptLayoutDataStore);

                // Deleting and recreating the folder means the later enumeration sees only files
                // from this run; a failure here is logged and processing continues.
                try
                {
                    if (Directory.Exists(temporaryOutputDir))
                    {
                        Directory.Delete(temporaryOutputDir, true);
                    }
                    Directory.CreateDirectory(temporaryOutputDir);
                }
                catch (System.Exception e)
                {
                    this.Logger.LogErr("DoWork exception = [{0}]", e.Message);
                }

                this.ReceiptPrintExporter.OutputDirectory = temporaryOutputDir;

                // The printer's device is the exporter configured above, so the rendered receipt
                // ends up as files in the scratch folder; one copy per order.
                this.ReceiptPrinter.Language = this.Language;
                this.ReceiptPrinter.Copies = 1;
                this.ReceiptPrinter.ReceiptPrinterDevice = this.ReceiptPrintExporter;
                this.ReceiptPrinter.ReceiptLayoutDataStore = this.ReceiptLayoutDataStore;

                // Layout inputs: the order id to load, both barcode options on, and a real rather
                // than sample receipt.
                Hashtable hashData = new Hashtable();
                hashData["database-orderid"] = orderId;
                hashData["IncludeLineItemBarcode"] = true;
                hashData["IncludeOrderTotalBarcode"] = true;
                hashData["SampleReceipt"] = false;
                // CreateReceipt prepares the receipt; the print itself starts with PrintReceipt
                // below and reports its outcome only through OnReceiptProgress.
                if (!this.ReceiptPrinter.CreateReceipt(hashData))
                {
                    throw new System.Exception(string.Format(
                        "ReceiptPrintGenerator.DoWork(orderId = [{0}]), ReceiptPrinter.CreateReceipt with ReceiptLayoutDataStore = [{1}] failed!",
                        orderId, this.ReceiptLayoutDataStore));
                }

                AutoResetEvent doneEvent = new AutoResetEvent(false);

                ProgressEventType eventType = ProgressEventType.Uninitialized;
                // Only Complete, PrintFail and PrintCancel record the outcome and release the
                // wait; other progress events are ignored, so eventType stays Uninitialized until
                // a terminal one arrives.
                this.ReceiptPrinter.OnReceiptProgress += (object sender, ReceiptProgressEventArgs e) =>
                {
                    if (e.EventType == ProgressEventType.Complete ||
                        e.EventType == ProgressEventType.PrintFail ||
                        e.EventType == ProgressEventType.PrintCancel)
                    {
                        eventType = e.EventType;
                        doneEvent.Set();
                    }
                };

                this.ReceiptPrinter.PrintReceipt();
                // Waits in 200 ms slices and pumps the Windows Forms message queue between them,
                // so events delivered through the message loop can still reach the handler; there
                // is no overall timeout.
                while (!doneEvent.WaitOne(200))
                {
                    Application.DoEvents();
                }

                // PrintFail or PrintCancel ends the call here with an exception, before any
                // product is added and before the scratch folder is removed.
                if (eventType != ProgressEventType.Complete)
                {
                    throw new System.Exception(string.Format(
                        "ReceiptPrintGenerator.DoWork(orderId = [{0}]), ReceiptPrinter.PrintReceipt completed unsuccessfully with ProgressEventType == [{1}]!",
                        orderId, eventType));
                }

                // Each produced file gets a fresh GUID, e.g. prefix "r_" yields
                // <orderRoot>/r_<guid>.jpg, and the same prefix plus GUID names the spec as
                // r_<guid>.xml, so image and spec pair up; a file whose move fails is logged and
                // gets no product.
                foreach (string tempFilename in Directory.EnumerateFiles(temporaryOutputDir))
                {
                    string guid = MyNewGuid();
                    string finalFullyQualifiedJpegFilename = Path.Combine(orderRoot, GenOutFilePrefix + guid + ".jpg");

                    try
                    {
                        File.Move(Path.Combine(temporaryOutputDir, tempFilename), finalFullyQualifiedJpegFilename);
                    }
                    catch (System.Exception e)
                    {
                        this.Logger.LogErr("DoWork exception = [{0}]", e.Message);
                        continue;
                    }

                    // The row takes the template product's factory id and identifier, is
                    // system-ordered, omitted from invoice with zero revenue and price override,
                    // and goes to the destination resolved during configuration.
                    IRow newProduct = productCollection.AddRow(this.ProductInfoData.BOFactoryId);
                    newProduct["NumberOfCopies"] = 1;
                    newProduct["OrderedProductIdentifier"] = this.ProductInfoData.ProductIdentifier;
                    newProduct["FulfilledProductIdentifier"] = this.ProductInfoData.ProductIdentifier;
                    newProduct["SystemOrdered"] = true;
                    // Passing the shared model and the chosen name writes the spec beside the JPEG
                    // with its ReceiptBitmap pointing at that JPEG; the returned path is stored as
                    // SpecFileName and as a file reference.
                    string fully = GenerateCTSFile(orderRoot, finalFullyQualifiedJpegFilename, ctsModel, GenOutFilePrefix + guid);
                    newProduct["SpecFileName"] = fully;
                    newProduct["OriginalDestination"] = this.Destination;
                    newProduct["FulfilledDestination"] = this.Destination;
                    newProduct["LabOrderId"] = lastProduct["LabOrderId"];
                    newProduct["ServiceLevel"] = this.ServiceLevel;
                    newProduct["OmitFromInvoice"] = true;
                    newProduct["Yellable"] = true;
                    newProduct["MadeOver"] = false;
                    newProduct["CreatorId"] = "RpOrderMassagerWorker.ReceiptPrintGenerator";
                    newProduct["Revenue"] = 0;
                    newProduct["PriceOverride"] = 0;
                    newProduct["MediaSurface"] = 0;
                    newProduct["CompletionStatus"] = 0;
                    newProduct["NumberFulfilled"] = 0;
                    // The product row is saved before its ExternalFileRefCollection children are
                    // added and saved.
                    newProduct.Update();

                    // Two references per product: the generated spec first, then the JPEG it draws
                    // on.
                    IRowCollection productExternalFiles = (IRowCollection)newProduct.GetChild("ExternalFileRefCollection");
                    {
                        IRow fileCollectionData = productExternalFiles.AddRow();
                        fileCollectionData["FullFileName"] = fully;
                        fileCollectionData.Update();
                    }
                    {
                        IRow fileCollectionData = productExternalFiles.AddRow();
                        fileCollectionData["FullFileName"] = finalFullyQualifiedJpegFilename;
                        fileCollectionData.Update();
                    }
                }

                // The order is saved once after all new rows exist; the scratch folder is removed
                // only after this, and a deletion failure is logged, not thrown.
                orderBo.Update();

                try
                {
                    if (Directory.Exists(temporaryOutputDir))
                    {
                        Directory.Delete(temporaryOutputDir, true);
                    }
                }
                catch (System.Exception e)
                {
                    this.Logger.LogErr("DoWork exception = [{0}]", e.Message);
                }
            }
        }

        /// <summary>
        /// The valid flag is cleared first and set only after every read and validating setter
        /// succeeds, so any exception on the way leaves DoWork refusing to run. Boolean.Parse
        /// throws unless each flag value parses as true or false.
        /// </summary>
        public void LoadTaskConfiguration(string keyPath)
        {
            this.TaskConfigurationValid = false;

            this.OnlyOnAutoReleasedOrders = Boolean.Parse(Cfg.GetString(keyPath, "OnlyOnAutoReleasedOrders"));
            this.OnlyOnNet2RetailOrders = Boolean.Parse(Cfg.GetString(keyPath, "OnlyOnNet2RetailOrders"));
            this.ProductIdentifier = Cfg.GetString(keyPath, "ProductIdentifier");  // throws exception if the identifier cannot be found
            this.ReceiptLayoutDataStore = Cfg.GetString(keyPath, "ReceiptLayoutDataStore");  // throws exception if the identifier cannot be found
            this.DestinationMediaType = Cfg.GetString(keyPath, "DestinationMediaType", "lab");
            // ServiceLevel must be assigned before LoadDestination, which passes it to the
            // destination query.
            this.ServiceLevel = Cfg.GetInt(keyPath, "ServiceLevel", 1);

            // Depends on ProductIdentifier, ServiceLevel and OnlyOnNet2RetailOrders being set
            // above; a null result makes ShouldWorkOnOrder reject every order.
            this.Destination = LoadDestination(this.ProductIdentifier);

            this.TaskConfigurationValid = true;
            // Read after the flag is set; an absent key gives an empty prefix, so output files are
            // named by GUID alone.
            this.GenOutFilePrefix = Cfg.GetString(keyPath, "GenOutFilePrefix", "");
        }
        #endregion

        public string Destination { get; set; }

        /// <summary>
        /// Clears the destination cache, then asks for destinations of the product at the
        /// configured service level on glossy media, honouring the Net2Retail option. Returns the
        /// first non-empty entry, or null when the call reports failure, yields null or an empty
        /// array, or holds only empty names.
        /// </summary>
        public string LoadDestination(string productIdentifier)
        {
            this.DestinationMgr.ClearDestinationCache();
            string[] destArray = null;
            bool bResult = this.ProductSupportMgr.GetProductDestinationsAvailableByMediaSurface(productIdentifier, this.ServiceLevel,
                MediaSurface.Glossy, this.OnlyOnNet2RetailOrders, out destArray);
            if (bResult && (destArray != null) && (destArray.Length > 0))
            {
                foreach (string destination in destArray)
                {
                    if (!destination.IsNullOrEmpty())
                    {
                        return destination;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks that a template product is loaded and its spec file exists, re-reads that spec,
        /// and writes a copy named by a fresh GUID into outputDirectory with backgroundImageFile as
        /// its receipt image; returns the written path.
        /// </summary>
        public string GenerateCTSFile(string outputDirectory, string backgroundImageFile)
        {
            if (this.ProductInfoData == null)
            {
                throw new InvalidOperationException("The ProductIdentifier must be set prior to calling GenerateCTSFile!");
            }

            if (this.ProductInfoData.SpecFileName == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The ProductInfo (identifier = {0}) has no SpecFileName!",
                    this.ProductInfoData.ProductIdentifier));
            }

            if (!File.Exists(this.ProductInfoData.SpecFileName))
            {
                throw new InvalidOperationException(string.Format(
                    "The CTS specified by the ProductInfo's SpecFileName (identifier = {0}) does not exist!",
                    this.ProductInfoData.ProductIdentifier));
            }

            this.Logger.LogInfo("ReceiptPrintGenerator.GenerateCTSFile(outputDirectory = [{0}], backgroundImageFile=[{1}]) for ProductInfo (identifier = {2})",
                outputDirectory, backgroundImageFile, this.ProductInfoData.ProductIdentifier);
            return GenerateCTSFile(outputDirectory, backgroundImageFile, CTSFile.ReadFile(this.ProductInfoData.SpecFileName), null);
        }

        /// <summary>
        /// Points the ReceiptBitmap image at backgroundImageFile and writes the spec as UTF-8 XML
        /// named guid.xml, generating a new GUID when guid is null or empty. The passed model is
        /// changed in place, so in DoWork each file overwrites the previous file's Pathname on the
        /// shared model before its own spec is written.
        /// </summary>
        private string GenerateCTSFile(string outputDirectory, string backgroundImageFile, CTSFile ctsFile, string guid)
        {
            this.Logger.LogInfo("ReceiptPrintGenerator.GenerateCTSFile(outputDirectory = [{0}], backgroundImageFile=[{1}], ctsFile = [{2}])",
                outputDirectory, backgroundImageFile, ctsFile == null ? "null" : ctsFile.ToString());
            ImageFile receiptBitmap = ctsFile.FindImageFileWithLabel("ReceiptBitmap");
            if (receiptBitmap == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The CTS specified by the ProductInfo's SpecFileName (identifier = {0}) expects to have an ImageFile with the label \"ReceiptBitmap\"",
                    this.ProductInfoData.ProductIdentifier));
            }

            receiptBitmap.Pathname = backgroundImageFile;

            string outputFilename = Path.Combine(outputDirectory, (string.IsNullOrEmpty(guid) ? MyNewGuid() : guid) + ".xml");
            Velneto.RetailPlatform.Imaging.Common.SimpleCTSWriter.WriteCTSFile(ctsFile, outputFilename, @"\CTS\DTD\CTS.DTD", System.Text.Encoding.UTF8);

            this.Logger.LogInfo("ReceiptPrintGenerator.GenerateCTSFile completed, CTS written to path = [{0}]", outputFilename);

            return outputFilename;
        }

        /// <summary>
        /// Guid.ToString() with no format gives the 36-character hyphenated form, e.g. 8-4-4-4-12
        /// hex digits, without braces, so the Replace calls leave it as is.
        /// </summary>
        private string MyNewGuid()
        {
            return Guid.NewGuid().ToString().Replace("{", "").Replace("}", "");
        }
        
        #region Data members

        public bool OnlyOnAutoReleasedOrders { get; set; }
        public bool OnlyOnNet2RetailOrders { get; set; }
        /// <summary>
        /// The getter reads back from ProductInfoData and returns null until a value has been
        /// accepted.
        /// </summary>
        public string ProductIdentifier
        {
            get
            {
                if (this.ProductInfoData == null)
                {
                    return null;
                }
                else
                {
                    return this.ProductInfoData.ProductIdentifier;
                }
            }

            // Looks the identifier up in the ProductInfo table, doubling single quotes for the
            // filter, e.g. O'Brien becomes 'O''Brien'. Only the first match is checked: it must
            // have BOFactoryId TemplatePrintSpec and a SpecFileName that exists once qualified.
            // ProductInfoData is replaced only after all checks pass, so a rejected value keeps
            // the previous product.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                var productInfo = (IRowCollectionBase)this.Factory.GetBO("ProductInfoCollection");
                var results = productInfo.GetRows(false, string.Format("ProductIdentifier = '{0}'", value.Replace("'", "''")));
                if (results.Length <= 0)
                {
                    throw new ArgumentException(string.Format(
                        "ProductIdentifier specified ({0}) is not found in the ProductInfo table.",
                        value));
                }

                if ((string)results[0]["BOFactoryId"] != "TemplatePrintSpec")
                {
                    throw new ArgumentException(string.Format(
                        "ProductIdentifier specified ({0}) MUST point to a record with BOFactoryId = TemplatePrintSpec.",
                        value));
                }

                if (!File.Exists(PathAccessor.Qualify((string)results[0]["SpecFileName"])))
                {
                    throw new ArgumentException(string.Format(
                        "ProductIdentifier specified ({0}) MUST point to a record with a SpecFileName that exists ([{1}] does not)!",
                        value, results[0]["SpecFileName"]));
                }

                this.ProductInfoData = ProductInfoData.CreateFromProductInfoRow(results[0]);
            }
        }

        public string ReceiptLayoutDataStore
        {
            get
            {
                return mReceiptLayoutDataStore;
            }

            // Accepts only a name that exists as a configuration key; a rejected value leaves the
            // previous one in place, and the getter returns null until one is accepted.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (!Cfg.KeyExists(value))
                {
                    throw new ArgumentException(string.Format(
                        "ReceiptLayoutDataStore specified ({0}) is not found! (Is master.xml pointing to it?)",
                        value));
                }

                mReceiptLayoutDataStore = value;
            }
        }

        /// <summary>
        /// An order qualifies only with a resolved destination, no OriginalOrderId, and, when
        /// OnlyOnNet2RetailOrders is on, a true Net2Retail flag.
        /// </summary>
        public bool ShouldWorkOnOrder(IRow order)
        {
            bool shouldWorkOnOrder = this.Destination != null &&
                order["OriginalOrderId"] == null &&
                (this.OnlyOnNet2RetailOrders ? (bool)order["Net2Retail"] : true);

            // For the auto-release option, only the first ManuallyReleased attribute row is read:
            // no row means auto-released and accepted, "True" rejects, "False" accepts, and an
            // unparseable value rejects.
            if (shouldWorkOnOrder && this.OnlyOnAutoReleasedOrders)
            {
                var attributeCollection = (IRowCollectionBase)order.GetChild("OrderAttributeCollection");
                var attributeRows = attributeCollection.GetRows(true, "AttributeName = 'ManuallyReleased'");
                if (attributeRows.Length == 0)
                {
                    shouldWorkOnOrder = true;
                }
                else
                {
                    bool manuallyReleased = false;
                    if (Boolean.TryParse((string)attributeRows[0]["AttributeValue"], out manuallyReleased))
                    {
                        shouldWorkOnOrder = !manuallyReleased;
                    }
                    else
                    {
                        shouldWorkOnOrder = false;
                    }
                }
            }

            // For thermal media the order also needs ThermalReceiptsEnabled and no healthy label
            // printer; e.g. enabled with a healthy printer present gives false.
            if (shouldWorkOnOrder && CheckThermalReceiptEnabledAndLabelMakerNotPresent)
            {
                shouldWorkOnOrder = ThermalReceiptsEnabled && !(LabelPrinterPresent());
            }
            return shouldWorkOnOrder;
        }

        /// <summary>
        /// True only when DestinationMediaType is exactly "thermal", compared case-sensitively.
        /// </summary>
        public bool CheckThermalReceiptEnabledAndLabelMakerNotPresent
        {
            get
            {
                return this.DestinationMediaType.Equals("thermal");
            }
        }


        public string DestinationMediaType { get; set; }
        public int ServiceLevel { get; set; }
        public string GenOutFilePrefix { get; set; }

        public bool ThermalReceiptsEnabled { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// Each lazy accessor below fetches or constructs its collaborator on first access and
        /// returns the same reference afterwards.
        /// </summary>
        private IDestinationMgr DestinationMgr
        {
            get
            {
                if (mDestinationMgr == null)
                {
                    mDestinationMgr = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr;
                }
                return mDestinationMgr;
            }
        }

        private IDeviceManager DeviceManager
        {
            get
            {
                if (mDeviceManager == null)
                {
                    mDeviceManager = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance;
                }
                return mDeviceManager;
            }
        }

        private IBOFactory Factory
        {
            get
            {
                if (mFactory == null)
                {
                    mFactory = new BOFactory();
                }
                return mFactory;
            }
        }

        private ILoggingHelper Logger { get; set; }

        private ProductInfoData ProductInfoData { get; set; }

        /// <summary>
        /// One printer per generator, reused for every order DoWork handles.
        /// </summary>
        private IReceiptPrinter ReceiptPrinter
        {
            get
            {
                if (mReceiptPrinter == null)
                {
                    mReceiptPrinter = new ReceiptPrinter();
                }
                return mReceiptPrinter;
            }
        }

        private IProductSupportMgr ProductSupportMgr
        {
            get
            {
                if (mProductSupportMgr == null)
                {
                    mProductSupportMgr = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr;
                }
                return mProductSupportMgr;
            }
        }

        /// <summary>
        /// Constructed and initialised with InitDevice once on first access; DoWork reassigns its
        /// bitmap size and output directory for every order.
        /// </summary>
        private ReceiptPrintExporterDevice ReceiptPrintExporter
        {
            get
            {
                if (mReceiptPrintExporter == null)
                {
                    mReceiptPrintExporter = new ReceiptPrintExporterDevice();
                    mReceiptPrintExporter.InitDevice();
                }
                return mReceiptPrintExporter;
            }
        }

        /// <summary>
        /// Set only by LoadTaskConfiguration after all settings load; DoWork throws while it is
        /// false.
        /// </summary>
        private bool TaskConfigurationValid { get; set; }

        private IDestinationMgr mDestinationMgr;
        private IDeviceManager mDeviceManager;
        private IBOFactory mFactory;
        private IReceiptPrinter mReceiptPrinter;
        private IProductSupportMgr mProductSupportMgr;
        private ReceiptPrintExporterDevice mReceiptPrintExporter;
        private string mReceiptLayoutDataStore;
        /// <summary>
        /// True only when the device manager returns a device for the fixed name and that device
        /// reports healthy. A lookup exception counts as no device, and any other exception is
        /// logged and also gives false.
        /// </summary>
        private bool LabelPrinterPresent()
        {

            try
            {
                Velneto.RetailPlatform.Device.IDevice labelPrinterDevice = null;
                try
                {
                    labelPrinterDevice = DeviceManager.GetDevice("ZEBRA2824LABELPRINTER");
                }
                catch (Exception)
                {
                    // do nothing
                }
                if ((labelPrinterDevice != null) && (labelPrinterDevice.DeviceHealthy))
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogErr("Exception occurred while determining if a label printer is present. {0}", ex.ToString());
            }
            return false;
        }

        #endregion
    }
}
