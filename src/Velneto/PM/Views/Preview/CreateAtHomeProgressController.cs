using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using System.IO;

namespace Velneto.PM.Views.Preview
{
    public class CreateAtHomeProgressController : KioskFormController, IProgressController
    {
        #region Constant Declarations
        private const string SOURCE_COLLECTION_STRING = "ZaldanoImageSource";
        private const int NUMBER_OF_PAGES_IN_FOLDED_CARD = 4;
        private const int NUMBER_OF_PAGES_IN_FOLDED_CARD_ZALDANO_LIE = 2;
        #endregion // Constant Declarations

        #region Local Members
        private LoggingHelper mLog = new LoggingHelper("CopyProgressCheckout");
        private MIKE _mike;
        private System.Windows.Forms.Timer _progressTimer;
        private int _progressValue;
        private Thread _backgroundFileDecryption = null;
        private ArrayList _CAHFileList = null;
        private int _projectIndex = -1;
        private string _productID = null;
        private string _errMsg = null;
        #endregion

        public CreateAtHomeProgressController(Navigator navigator)
            : base(navigator)
        {
        }

        private System.Windows.Forms.Timer ProgressTimer
        {
            get
            {

                lock (this)
                {
                    if (_progressTimer == null)
                    {
                        _progressTimer = new System.Windows.Forms.Timer();
                        _progressTimer.Interval = 2000;
                        _progressTimer.Tick += new EventHandler(_progressTimer_Tick);
                        _progressTimer.Enabled = true;
                    }
                    return _progressTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null && _progressTimer != null)
                    {
                        _progressTimer.Stop();
                        _progressTimer.Tick -= new EventHandler(_progressTimer_Tick);
                        _progressTimer.Dispose();
                        _progressTimer = null;
                    }
                }
            }
        }

        #region IProgressController Members

        public event ProgressHandler OnProgress;
        public event ProgressFailureHandler OnProgressFailure;
        public event ProgressRestartHandler OnProgressRestart;

        /// <summary>
        /// Indicates if a progress bar with an informative message should be shown
        /// if error stops the progress.
        /// </summary>
        /// <returns>True if progress bar controller is desired.</returns>
        public bool ShowProgressBar()
        {
            return true;
        }

        /// <summary>
        /// Indicates if a progress bar with an informative message should be shown
        /// if error stops the progress.
        /// </summary>
        /// <returns>True if message screen is desired.</returns>
        public bool ShowMessage()
        {
            return true;
        }

        /// <summary>
        /// Indicates if a progress bar with an informative message should be shown
        /// if error stops the progress.
        /// </summary>
        /// <returns>True if the message should be shown.</returns>
        public bool ShowFailure()
        {
            return true;
        }

        /// <summary>
        ///  Used to pass one or more settings to the target view.
        ///  For instance, to set the Title, IsFullScaleProgress, etc.
        /// </summary>
        /// <param name="settings"></param>
        public void SetViewSettings(ViewSettings settings)
        {
            // Use for settings that I need right away unless someone else passes them in.
            // if no settings are passed in to this method look at my resources for a 
            // a control with the same name as the view (i.e. CopyProgressCheckout.Title, etc.)
            // If no resources are found we rely on the ShowProgress, ShowMessage, etc from
            // the orchestration.  Guess that means this entire method is kind of optional.
            // We call it anyway ... just to be official.
        }

        /// <summary>
        /// We go back to pick for all progress failures.
        /// </summary>
        public string ProgressContext
        {
            get
            {
                return "CreateAtHome.Progress";
            }
        }

        #endregion

        #region KioskFormController methods

        public ViewChange InitializeKioskFormView()
        {
            ViewChange rv = ViewChange.CompleteRefresh;

            _projectIndex = -1;
            _productID = null;
            _errMsg = null;

            // reset progress value
            _progressValue = 0;

            // Check if all projects have been populated
            try
            {
                ArrayList list = (ArrayList)base.State["create-at-home-information"];
                for (int i = 0; i < list.Count; i++)
                {
                    CreateAtHomeProject project = (CreateAtHomeProject)list[i];
                    if (project.Copies > 0 && !project.Populated)
                    {
                        rv = ViewChange.NoRefresh;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                mLog.LogErr("Exception  = " + ex.Message);
            }

            // See if all of our projects are populated.
            if (rv == ViewChange.CompleteRefresh)
            {
                if (this.State.Contains("create-at-home-index"))
                {
                    _projectIndex = (int)this.State["create-at-home-index"];

                    // Get the "Id" from the product "Instance(s)".
                    ArrayList create_at_home_project = (ArrayList)this.State["create-at-home-information"];
                    CreateAtHomeProject project = (CreateAtHomeProject)create_at_home_project[_projectIndex];

                    // validate _productID
                    _productID = project.ProductUsage;
                    if (_productID.ToLower().Contains("photobook"))
                    {
                        this.State["CAH-product-instance"] = project.ProductInstances[0];
                    }
                    else if (_productID.ToLower().Contains("greeting"))
                    {
                        if (_productID.Equals("Greeting Cards"))
                        {
                            // for Straight Greeting Cards
                            this.State["current-product-instance"] = project.ProductInstances[0];
                        }
                        else
                        {
                            // for GCFlightfold pass the id of the Product Instance in session.
                            this.State["MyGreetings-prod-identifier"] = project.ProductInstances[0].Identifier.InstanceID;
                        }
                    }
                    else if (_productID.ToLower().Contains("calendar"))
                    {
                        this.State["productInstance-array"] = project.ProductInstances;
                        this.State["num-productInstance"] = project.NumPages;
                    }
                    else if (_productID.Equals("print"))
                    {
                        this.State["context-item-id-selected"] = project.ProductInstances[0].Identifier;
                        this.State["current-product-instance"] = project.ProductInstances[0];
                    }
                }

                DoEnd(false);
            }

            return rv;
        }

        public void DoBegin()
        {
            try
            {
                // Start a system timer to activate a didactic progress bar.
                this.ProgressTimer.Start();

                ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                _mike = taskSession.GetBusinessObject("mike") as MIKE;

                _CAHFileList = (ArrayList)this.State["create-at-home-information"];

                // Get the "Id" from the product "Instance(s)".
                if (this.State.Contains("create-at-home-index"))
                {
                    _projectIndex = (int)this.State["create-at-home-index"];
                }

                _backgroundFileDecryption = new Thread(new ThreadStart(this.BackgroundDecryption));
                _backgroundFileDecryption.Name = "BackgroundDecryption";
                _backgroundFileDecryption.SetApartmentState(ApartmentState.STA);
                _backgroundFileDecryption.Priority = ThreadPriority.BelowNormal;

                _backgroundFileDecryption.Start();
            }
            catch (Exception ex)
            {
                mLog.LogErr("Exception = " + ex.Message);

                _backgroundFileDecryption = null;

                ProgressFailureArgs e = new ProgressFailureArgs(ex.Message);
                this.OnProgressFailure(this, e);
            }
        }

        public void DoEnd(bool bFailure)
        {
            // set the default target to proceed to.  This is for the case that Zaldano 
            // order conversion produced another type of product in our system; e.g.
            // a print order.  
            string target = "continue";

            if (_errMsg != null)
            {
                target = "error";
                this.Navigate(target);
                return;
            }

            // Navigate to an appropriate workflow specific to Create @ Home usage.
            if (_productID != null)
            {
                switch (_productID)
                {
                    case "PhotoBook":
                        target = "CAHPreviewPB";
                        break;
                    case "DuplexCalendar":
                    case "Calendars":
                        target = "CAHPreviewCalendar";
                        break;
                    case "Greeting Cards":
                        target = "CAHPreviewGreeting";
                        break;
                    case "GreetingCardsDuplex":
                    case "DuplexGreeting":
                    case "DuplexMyGreeting":
                        target = "CAHPreviewDuplexGreeting";
                        break;
                    case "print":
                        target = "CAHPreviewSinglePage";
                        break;
                }
            }

            this.Navigate(target);
        }
        #endregion // KioskFormController implementation

        #region IProgressController Implementation

        private void FireProgress(int percentDone)
        {
            if (this.OnProgress != null)
            {
                ProgressEventArgs progressEvent = new ProgressEventArgs(percentDone);
                OnProgress(this, progressEvent);
            }
        }

        #endregion

        #region Worker Methods

        //
        // For a single Zaldano order file, decrypt it and check if a single-page or 
        // photobook product is described therein.  If so, instantiate an MIKE object
        // and configure it as needed.
        //
        private void PopulateProductFromZaldanoOrder(RalteVan ralteVan, CreateAtHomeProject theProject)
        {
            if (theProject.Populated)
            {
                // If already converted, no need to do that again.
                return;
            }

            bool bSuccess = false;

            try
            {
                //
                // Tell UI an order has arrived.
                // Parse Zaldano order.
                //
                FireProgress(0);

                string ZaldanoInputFileName = theProject.OriginalFilepath;
                GetFileDataResult fileProcessResult = ralteVan.DecryptZaldanoFile(ZaldanoInputFileName);
                if (fileProcessResult != GetFileDataResult.Success)
                {
                    mLog.LogErr("Couldn't process the Zaldano order file \"{0}\".", ZaldanoInputFileName);
                    this.ProgressTimer.Stop();
                    _errMsg = "CREATEATHOME.FAILED_TO_DECRYPT_PRODUCT";
                    FireProgress(100);
                    return;
                }

                //
                // Have file now - process and save
                //
                string applicationname = this.State["application-name"].ToString();
                string OrderFilePath = ralteVan.OrderFilePath;
                string productID = theProject.ProductID;
                string productUsage = theProject.ProductUsage;

                switch (productUsage)
                {
                    case "print":
                        bSuccess = this.SinglePageProduct(theProject, productID, OrderFilePath, applicationname);
                        break;

                    case "DuplexCalendar":
                    case "Calendars":
                        bSuccess = this.CalendarProduct(theProject, productID, OrderFilePath, applicationname);
                        break;

                    case "Greeting Cards":
                    case "GreetingCardsDuplex":
                    case "DuplexGreeting":
                    case "DuplexMyGreeting":
                        bSuccess = this.GreetingCardProduct(theProject, productID, OrderFilePath, applicationname);
                        break;

                    case "PhotoBook":
                    default:
                        bSuccess = this.PhotobookProduct(ralteVan, theProject, productID, OrderFilePath, applicationname);
                        break;
                }

                if (bSuccess)
                {
                    this.State["CURRENTPRODUCTID"] = productID;
                    this.State["application-name"] = applicationname;
                    theProject.Populated = true;
                }
                else
                {
                    _errMsg = "CREATEATHOME.FAILED_TO_CREATE_PRODUCT";
                }

            }
            catch (Exception ex)
            {
                mLog.LogErr("Exception while creating an order containing one or more Zaldano orders. {0}", ex.ToString());
                _errMsg = "CREATEATHOME.FAILED_TO_CREATE_PRODUCT";
            }
        }

        #region SinglePageProduct
        ////////////////////////////////////////////////////////////////////////
        //                      SinglePageProduct                             //
        // each product usages require its own instance i.e.
        // for-a print product ... create a new print instance
        // for-a greeting card product ... create a new greeting card instance
        //
        // what's different to create a print product instance
        // what's different to create a gc product instance
        //
        ////////////////////////////////////////////////////////////////////////
        private bool SinglePageProduct(CreateAtHomeProject theProject, string productID, string pagesPath, string appName)
        {
            bool bSuccess = true;

            int numPages = 1;
            IProductInstance currProdInstance = theProject.ProductInstances[0];
            string[] productDestination = theProject.ProductDestination;
            string treb = productDestination[0];
            int copies = theProject.Copies;

            // Record the needed product info in Session State.
            this.State["ProductUsage"] = GetProductOrientation(theProject);
            this.State["service-type"] = theProject.ProductServiceSelected;

            try
            {
                //
                // Convert image file.
                //
                string CollectionName = CreateInputSourceCollection(numPages, pagesPath, appName);
                _mike.InputTypesFilter = InputSourceFilter.FileSources;
                IInputSource[] sources = _mike.GetSources(CollectionName);
                if (1 > sources.Length)
                {
                    return false;
                }

                // create a product item
                IProductItem newProdItem = _mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, sources[0], productID, treb, theProject.CreatorID, null);
                currProdInstance.AddProductItem(newProdItem);

                // default for all order conversion. the settings needs to be receiving from
                // digi.dll
                currProdInstance.KeepImageRightSideUp = true;

                this.State["context-item-id-selected"] = newProdItem.Identifier;
                this.State["current-product-instance"] = currProdInstance;
            }
            catch (Exception e)
            {
                mLog.LogErr("SinglePageProduct - exception producing productID = " + productID + "\n" +  e.ToString());
                bSuccess = false;
            }

            return bSuccess;
        }
        #endregion

        #region PhotobookProduct

        private bool PhotobookProduct(IRalteVan doc, CreateAtHomeProject theProject, string productID, string pagesPath, string appName)
        {
            double productWidth, productHeight;

            List<PageInfo> PageList = new List<PageInfo>();

            IProductInstance currProdInstance = theProject.ProductInstances[0];
            string[] productDestination = theProject.ProductDestination;
            string treb = productDestination[0];
            int copies = theProject.Copies;
            int numPages = theProject.NumPages;

            // Set the latest product usage in session.
            this.State["ProductUsage"] = GetProductOrientation(theProject);

            GetProductSize(productID, out productWidth, out productHeight);

            this.State["service-type"] = theProject.ProductServiceSelected;

            IPhotoBookProductInstance PhotoBookInstance = currProdInstance as IPhotoBookProductInstance;

            // the decryption converter has called SetEnhanceMode() with a value of "None" que se
            // we will be overridding within IProductInstance::SetSpec(), this breaks setting
            // it only applies to CAH ...
            doc.OnRampEnhanceMode = "None";
            // create the photobook instance. the decryption supports standard
            // and custom page layout. just pass in the filepath.
            PhotoBookInstance.CreatePhotobookFromElviro( doc, theProject.OriginalFilepath);

            // NOTICE :
            // FOR CAH ... THIS SHOULD'NT BE SET ANYMORE.
            // rules implemented not to display pages with no photo
            // handled in IEProductGroup::UpdateForCart().
            // see ShipToStoreStatusChangeRule and DiskStatusChangeRule
            // a true KPK photobook product instance HAS page blocks
            PhotoBookInstance.UpdateForCart();

            // set the quantity of each row
            PhotoBookInstance.Quantity = copies;
            PhotoBookInstance.PrintPageNumber = false;
            PhotoBookInstance.Balanced = true;

            this.State["CAH-product-instance"] = theProject.ProductInstances[0];
            this.State["photobook-page-list"] = PageList;

            // caching of rendered images for the zaldano page count products
            Dictionary<string, Image> dictCache = new Dictionary<string, Image>();
            this.State["photobook-rendered-images"] = dictCache;

            return true;
        }
        #endregion

        #region CalendarProduct

        private bool CalendarProduct(CreateAtHomeProject theProject, string productID, string pagesPath, string appName)
        {
            IProductInstance currProdInstance = theProject.ProductInstances[0];
            string[] productDestination = theProject.ProductDestination;
            string treb = productDestination[0];
            string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(treb, "MediaType");
            int copies = theProject.Copies;
            int numPages = theProject.NumPages;

            IProductInstance[] prodInstanceArry = new IProductInstance[numPages];

            // Set the latest product usage in session.
            this.State["ProductUsage"] = GetProductOrientation(theProject);

            // Done to update the product summary page.
            this.State["service-type"] = theProject.ProductServiceSelected;

            string CollectionName = CreateInputSourceCollection(numPages, pagesPath, appName);
            _mike.InputTypesFilter = InputSourceFilter.FileSources;
            IInputSource[] sources = _mike.GetSources(CollectionName);
            if (1 > sources.Length)
            {
                return false;
            }
            int pagesCreated = sources.Length;
            //
            // Largely copied from PageCountProductController.SetupPageCountProduct().
            //
            IMultiPageProductInstance MPPI_product = null;
            if (currProdInstance is MultiPageProductInstance)
            {
                MPPI_product = currProdInstance as IMultiPageProductInstance;
                MPPI_product.AddPage();
                MPPI_product.CurrentPageIndex = 0;
            }

            for (int kk = 0; kk < pagesCreated; ++kk)
            {
                // create a product item.
                // Note that the (productID) is crucial for rendering a
                // product (i.e., "calendars", etc.)
                IProductItem newProdItem = _mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, sources[kk], productID, treb, theProject.CreatorID, null);

                if (currProdInstance is MultiPageProductInstance)
                {
                    MPPI_product.AddProductItemToPage(kk, newProdItem);
                    MPPI_product.KeepImageRightSideUp = false;

                    if (kk < pagesCreated - 1)
                    {
                        MPPI_product.AddPage();
                        MPPI_product.CurrentPageIndex++;
                    }
                }
                else
                {
                    // Add our product item to the product instance.
                    currProdInstance.AddProductItem(newProdItem);

                    // assign the created item to the array layout
                    prodInstanceArry[kk] = currProdInstance;

                    // create a new instance similar to last instance
                    if (kk < pagesCreated - 1)
                    {
                        currProdInstance = _mike.CreateProduct(productID, "C@H", treb, mediaType, theProject.CreatorID);
                        if (null != currProdInstance)
                        {
                            _mike.AddProduct(currProdInstance);
                            currProdInstance.Quantity = copies;
                        }
                    }
                }
            }

            // Generate a CTS file for each product instance to provide a thumbnail preview image.
            if (MPPI_product != null)
            {
                prodInstanceArry[0] = MPPI_product;
                MPPI_product.UpdateForCart();
                MPPI_product.Quantity = copies;
                this.GenerateCTSFiles(productID, MPPI_product);
            }
            else
            {
                //
                // each product instance has a sorting index.
                // integral value starts at 100 & decrements
                //
                int sortIndex = 100;
                for (int ii = 0; ii < pagesCreated; ++ii)
                {
                    IProductInfo info = prodInstanceArry[ii].RenderProduct() as IProductInfo;

                    IKpkProductData data = info as IKpkProductData;
                    if (data != null)
                    {
                        data.SortingIndex = sortIndex--;
                    }
                }
                // store an array of product instances into session
                theProject.ProductInstances = prodInstanceArry;
                this.GenerateCTSFiles(productID, prodInstanceArry);
            }


            this.State["productInstance-array"] = prodInstanceArry;
            this.State["num-productInstance"] = pagesCreated;

            return true;
        }
        #endregion

        #region GreetingCardProduct

        private bool GreetingCardProduct(CreateAtHomeProject theProject, string productID, string pagesPath, string appName)
        {
            IProductInstance currProdInstance = theProject.ProductInstances[0];
            string[] productDestination = theProject.ProductDestination;
            string treb = productDestination[0];
            string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(treb, "MediaType");
            int copies = theProject.Copies;
            int numPages = theProject.NumPages;

            // Done to update the product summary page.
            this.State["service-type"] = theProject.ProductServiceSelected;

            string CollectionName;
            if (currProdInstance is MultiPageProductInstance)
            {
                // Zaldano sets number of pages to 2 but they are Duplex Greeting Cards and 
                // have 4 pages that will be sent out. 
                if (numPages == NUMBER_OF_PAGES_IN_FOLDED_CARD_ZALDANO_LIE && GetBundlePageCount(productID) == NUMBER_OF_PAGES_IN_FOLDED_CARD)
                {
                    numPages = NUMBER_OF_PAGES_IN_FOLDED_CARD;
                }
                CollectionName = CreateDuplexGCInputSourceCollection(numPages, pagesPath, appName, theProject.Orientation);
            }
            else
            {
                CollectionName = CreateInputSourceCollection(numPages, pagesPath, appName);
            }


            _mike.InputTypesFilter = InputSourceFilter.FileSources;
            IInputSource[] sources = _mike.GetSources(CollectionName);
            if (1 > sources.Length)
            {
                return false;
            }
            int pagesCreated = sources.Length;

            IProductInstance[] prodInstanceArry = new IProductInstance[numPages];

            // Set the latest product usage in session.
            this.State["ProductUsage"] = GetProductOrientation(theProject);

            IMultiPageProductInstance MPPI_product = null;
            if (currProdInstance is MultiPageProductInstance)
            {
                MPPI_product = currProdInstance as IMultiPageProductInstance;
                MPPI_product.AddPage();
                MPPI_product.CurrentPageIndex = 0;
            }

            for (int kk = 0; kk < pagesCreated; ++kk)
            {
                // create a product item
                // Note that the (productID) is crucial for rendering a
                // product (i.e., "greetings-duplex-celebrate-life", etc.)
                IProductItem newProdItem = _mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, sources[kk], productID, treb, theProject.CreatorID, null);

                IEditImage editImage = newProdItem.ItemDataSupplier as IEditImage;
                IEditFormHelper helper = editImage.BeginEdit(EditNames.CropName, false);
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
                editImage.EndEdit(true);

                if (currProdInstance is MultiPageProductInstance)
                {
                    MPPI_product.AddProductItemToPage(kk, newProdItem);
                    MPPI_product.KeepImageRightSideUp = false;

                    if (kk < pagesCreated - 1)
                    {
                        MPPI_product.AddPage();
                        MPPI_product.CurrentPageIndex++;
                    }
                }
                else
                {
                    // Add our product item to the product instance.
                    currProdInstance.AddProductItem(newProdItem);
                    currProdInstance.KeepImageRightSideUp = false;

                    // assign the created item to the array layout
                    prodInstanceArry[kk] = currProdInstance;

                    // create a new instance similar to last instance
                    if (kk < pagesCreated - 1)
                    {
                        currProdInstance = _mike.CreateProduct(productID, "C@H", treb, mediaType, theProject.CreatorID);
                        if (null != currProdInstance)
                        {
                            _mike.AddProduct(currProdInstance);
                            currProdInstance.Quantity = copies;
                        }
                    }
                }
            }

            this.State["use-greetingcards-settings"] = "true";
            // now allows user to rotate(x3) and crop a specific page - forces Auto Crop off.
            if (currProdInstance is MultiPageProductInstance)
            {
                (currProdInstance as IMultiPageProductInstance).UpdateForCart();
                currProdInstance.Quantity = copies;

                this.GenerateCTSFiles(productID, MPPI_product);

                // store the identifier in session.
                this.State["MyGreetings-prod-identifier"] = currProdInstance.Identifier.InstanceID;
            }
            else
            {
                // Store the last product instance in session.
                this.State["current-product-instance"] = currProdInstance;
                this.GenerateCTSFiles(productID, prodInstanceArry);
            }

            return true;
        }

        // Using the product bundle name, get the number of pages that should be used for a bundle.
        // If the number cannot be found -1 is returned.
        private int GetBundlePageCount(string bundleProductId)
        {
            // Set to the invalid value.
            int retVal = -1;

            try
            {
                BOFactory boFactory = new BOFactory();
                if (boFactory != null)
                {
                    IRowCollectionBase productBundleCollection
                       = (IRowCollectionBase)boFactory.GetBO("ProductBundleCollection");
                    string sort = "BundleName = '" + (bundleProductId ?? string.Empty).Replace("'", "''") + "'";
                    IRow[] rows = productBundleCollection.GetRows(true, sort);
                    if (rows.Length > 0)
                    {
                        retVal = Convert.ToInt32(rows[0]["Quantity"]);
                    }
                }
            }
            catch (Exception ex)
            {
                mLog.LogErr(string.Format("Exception occurred while trying to determine bundle page count for product id \"{0}\". {1}", bundleProductId, ex.ToString()));
            }

            return retVal;
        }

        #endregion

        #region CreateInputSourceCollection
        private string CreateInputSourceCollection(int numPages, string pagesPath, string appName)
        {
            string uniqueSourcesName = "0";

            // We need to add a collection to MIKE.
            string[] collections = _mike.EnumInputSourceCollections();
            if (null != collections)
            {
                uniqueSourcesName = collections.Length.ToString();
            }

            string newName = SOURCE_COLLECTION_STRING + uniqueSourcesName;
            _mike.CreateInputSourceCollection(newName, false, false, null);

            // Create the sources
            IImageSource[] sources = new IImageSource[numPages];
            int sourcesIndex = 0;
            for (int i = 1; i <= numPages; ++i)
            {
                string fileName = pagesPath + @"\" + i.ToString() + ".jpg";
                if (!File.Exists(fileName))
                {
                    continue;
                }

                // Create a file source object.  One for each source that was chosen 
                // to be enhanced (may not be the same as the number of sources chosen 
                // to be added for zoom or multi page paths).   
                FileImageSource fileSource = new FileImageSource();
                fileSource.OriginalFileName = fileName;
                fileSource.MediaObj = new InputMedia();
                fileSource.MediaObj.MediaType = "ZALDANO_DEVICE";
                fileSource.OnRampEnhanceModeOverride = "None";

                // Stash it.
                sources[sourcesIndex++] = fileSource;
            }

            // create input source
            _mike.AddSources(sources, newName, appName);

            return newName;
        }
        #endregion

        #region CreateDuplexGCInputSourceCollection
        private string CreateDuplexGCInputSourceCollection(int numPages, string pagesPath, string appName, RalteVan.ProductOrientation theOrientation)
        {
            string uniqueSourcesName = "0";

            // We need to add a collection to MIKE.
            string[] collections = _mike.EnumInputSourceCollections();
            if (null != collections)
            {
                uniqueSourcesName = collections.Length.ToString();
            }

            string newName = SOURCE_COLLECTION_STRING + uniqueSourcesName;
            _mike.CreateInputSourceCollection(newName, false, false, null);

            // Create the sources
            IImageSource[] sources = new IImageSource[numPages];
            int sourcesIndex = 0;
            for (int i = 1; i <= numPages; ++i)
            {
                string fileName = pagesPath + @"\" + i.ToString() + ".jpg";
                if (!File.Exists(fileName))
                {
                    continue;
                }

                // Create a file source object.  One for each source that was chosen 
                // to be enhanced (may not be the same as the number of sources chosen 
                // to be added for zoom or multi page paths).   
                FileImageSource fileSource = new FileImageSource();
                fileSource.OriginalFileName = fileName;
                fileSource.MediaObj = new InputMedia();
                fileSource.MediaObj.MediaType = "ZALDANO_DEVICE";
                fileSource.OnRampEnhanceModeOverride = "None";

                // Stash it.
                sources[sourcesIndex++] = fileSource;
            }
            mLog.LogInfo("CreateDuplexGCInputSourceCollection - SourceCount:{0} NumOfPages:{1}", sourcesIndex.ToString(), numPages.ToString());            

            // Swap page references and possibly rotate one.
            IImageSource tempSrc = null;
            if (numPages == NUMBER_OF_PAGES_IN_FOLDED_CARD)
            {
                tempSrc = sources[3];
                sources[3] = sources[1];
                sources[1] = tempSrc;
                if (theOrientation == RalteVan.ProductOrientation.Landscape)
                {
                    sources[1].Rotation = ImageRotation.Rotate_180;
                }
            }

            // create input source
            _mike.AddSources(sources, newName, appName);
            return newName;
        }
        #endregion


        private void GenerateCTSFiles(string productID, IMultiPageProductInstance multpagePI)
        {
            // create CTS file to hold everything.
            SimpleCTSWriter ctsWriter;
            SimpleCTSWriter.Image ctsImage = null;

            string ctsFilePath = null;

            // Create a copy of the original source file for the outgoing DL order file.
            ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            IOrderAccessor orderAccessor = (IOrderAccessor)taskSession.GetBusinessObject("order-accessor");
            StringBuilder orderPath = new StringBuilder();
            orderPath.Append(PathAccessor.Qualify("{customer-assets-root}"));
            orderPath.Append("\\Order_");
            orderPath.Append(((int)orderAccessor.Order.Id).ToString());
            if (!Directory.Exists(orderPath.ToString()))
            {
                Directory.CreateDirectory(orderPath.ToString());
            }

            double productWidth, productHeight;
            GetProductSize(productID, out productWidth, out productHeight);

            int numPages = multpagePI.NumberofPagesInProduct;

            for (int pageIndex = 0; pageIndex < numPages; ++pageIndex)
            {
                try
                {
                    ctsFilePath = orderPath.ToString() + this.GenerateCTSName(productID, productWidth, productHeight, pageIndex);

                    ctsWriter = new SimpleCTSWriter(productWidth, productHeight);
                    // Add the page to the CTS file 
                    ctsImage = new SimpleCTSWriter.Image(0, 0, productWidth, productHeight, false, false);
                    ctsImage.CropToFill = false;
                    ctsWriter.Add(ctsImage);

                    ctsWriter.Write(ctsFilePath);

                    // Page index based, not CurrentEditPage based.
                    multpagePI.SetSpecFileNameForPage(pageIndex, ctsFilePath, true);

                    // So that working file(s) can be cleaned up after the outgoing order file is produced.
                    ((IAdditionalFilesForProduct)multpagePI).AddAdditionalFileForProduct(ctsFilePath);
                }
                catch (Exception ex)
                {
                    mLog.LogErr("GenerateCTSFiles - exception writing CTS file = " + ex.ToString());
                    ctsFilePath = null;
                }
            }
        }

        private void GenerateCTSFiles(string productID, IProductInstance[] pages)
        {
            SimpleCTSWriter ctsWriter;
            SimpleCTSWriter.Image ctsImage = null;

            string ctsFilePath = null;

            // Create a copy of the original source file for the outgoing DL order file.
            ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            IOrderAccessor orderAccessor = (IOrderAccessor)taskSession.GetBusinessObject("order-accessor");
            StringBuilder orderPath = new StringBuilder();
            orderPath.Append(PathAccessor.Qualify("{customer-assets-root}"));
            orderPath.Append("\\Order_");
            orderPath.Append(((int)orderAccessor.Order.Id).ToString());
            if (!Directory.Exists(orderPath.ToString()))
            {
                Directory.CreateDirectory(orderPath.ToString());
            }

            double productWidth, productHeight;
            GetProductSize(productID, out productWidth, out productHeight);

            int numPages = pages.Length;
            for (int ii = 0; ii < numPages; ++ii)
            {
                try
                {
                    ctsFilePath = orderPath.ToString() + this.GenerateCTSName(productID, productWidth, productHeight, ii);

                    ctsWriter = new SimpleCTSWriter(productWidth, productHeight);
                    // Add the page to the CTS file 
                    ctsImage = new SimpleCTSWriter.Image(0, 0, productWidth, productHeight, false, false);
                    ctsWriter.Add(ctsImage);

                    ctsWriter.Write(ctsFilePath);

                    pages[ii].SetSpecFileName(ctsFilePath, true);

                    // So that working file(s) can be cleaned up after the outgoing order file is produced.
                    IAdditionalFilesForProduct addFiles = (IAdditionalFilesForProduct)pages[ii];
                    addFiles.AddAdditionalFileForProduct(ctsFilePath);
                }
                catch (Exception ex)
                {
                    mLog.LogErr("GenerateCTSFiles - exception writing CTS file = " + ex.ToString());
                    ctsFilePath = null;
                }
            }
        }


        /// <summary>
        /// Generates an unique name for each page being writen to the CTS File.
        /// Example is "\Photobook_8x10_08_01_2009_18_44_11_0.xml" for a Photobook page.
        /// </summary>
        /// <param name="productID">Product Identifier</param>
        /// <param name="width">The width</param>
        /// <param name="height">The height</param>
        /// <param name="pageIndex">The page index.</param>
        /// <returns></returns>
        protected virtual string GenerateCTSName(string productID, double width, double height, int pageIndex)
        {
            string dateTime;
            DateTime currentDateAndTime = DateTime.Now;

            dateTime = currentDateAndTime.ToString("MM_dd_yyyy_HH_mm_ss");

            return "\\" + productID + "_" + width + "x" + height + "_" + dateTime + "_" + pageIndex + ".xml";
        }


        private void GetProductSize(string productID, out double productWidth, out double productHeight)
        {
            productWidth = 0;
            productHeight = 0;

            // used to produce the pages CTS file when Returned.
            ProductInfo.ProductDefinition def = null;
            try
            {
                def = ProductInfo.GetDefinition(productID);
            }
            catch (Exception ex)
            {
                mLog.LogErr("Exception occurred in GetProductSize() : {0}. " + ex.ToString());
                return;
            }
            
            if (def != null)
            {
                productWidth = def.MainHoleWidth;
                productHeight = def.MainHoleHeight;

                if (this.State.Contains("ProductUsage"))
                {
                    string usage = this.State["ProductUsage"].ToString();

                    // if image is landscape ... size should be set appropriate.
                    if ((usage.Equals("portrait") && productWidth > productHeight) ||
                        (usage.Equals("landscape") && productHeight > productWidth))
                    {
                        productWidth = def.MainHoleHeight;
                        productHeight = def.MainHoleWidth;
                    }
                }
            }
        }

        // pass on session State for usage
        // else "landscape" isn't set in DNX order file
        private string GetProductOrientation(CreateAtHomeProject theProject)
        {
            string usage = "landscape";
            RalteVan.ProductOrientation orientation = theProject.Orientation;
            if (orientation == RalteVan.ProductOrientation.Portrait)
            {
                usage = "portrait";
            }
            else if (orientation == RalteVan.ProductOrientation.NoOrientation)
            {
                usage = "none";
            }

            return usage;
        }


        // Timer call-back.
        private void _progressTimer_Tick(object sender, System.EventArgs e)
        {
            _progressValue += 5;

            if (_progressValue > 95)
            {
                _progressValue = 0;
            }

            this.FireProgress(_progressValue);
        }

        // Worker thread for decryption that may take more than a few seconds.
        // Don't want the GUI to lock up ... user should see the progress bar ... 
        // remind ourselves now that a control panel is responsible.
        // We do this on a worker thread to keep code the performance monitor
        // responsive and to keep the main activity thread responsive to 
        // the timer.
        private void BackgroundDecryption()
        {
            RalteVan ralteVan = null;
            try
            {
                ralteVan = new RalteVan();
                if (null == ralteVan)
                {
                    mLog.LogErr("Couldn't create a new Raltevan.");
                    _errMsg = "CREATEATHOME.FAILED_TO_CREATE_PRODUCT";
                }
                else if (!ralteVan.Init())
                {
                    mLog.LogErr("Couldn't initialize the Raltevan.");
                    _errMsg = "CREATEATHOME.FAILED_TO_CREATE_PRODUCT";
                }
                else if (_projectIndex >= 0)
                {
                    // Do a single project ...
                    CreateAtHomeProject curProject = (CreateAtHomeProject)_CAHFileList[_projectIndex];
                    _productID = curProject.ProductUsage;
                    PopulateProductFromZaldanoOrder(ralteVan, curProject);
                }
                else
                {
                    // Do 'em all ...
                    for (int ii = 0; ii < _CAHFileList.Count; ++ii)
                    {
                        CreateAtHomeProject curProject = (CreateAtHomeProject)_CAHFileList[ii];
                        if (curProject.Copies > 0)
                        {
                            PopulateProductFromZaldanoOrder(ralteVan, curProject);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // According to Microsoft, this will always be automatically rethrown at the
                // end of the Catch block.
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                mLog.LogErr("BackgroundDecryption caughtException: " + e.Message + e.StackTrace);
            }
            finally
            {
                // Get rid of our converter object.
                if (ralteVan != null)
                {
                    ralteVan.Dispose();
                }

                _backgroundFileDecryption = null;
                this.ProgressTimer.Stop();
                FireProgress(100);
            }
        }
        #endregion // Worker Methods
    }
}
