using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;

using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// FormAddCDtoOrder allows the customer to add an upsell CD and an archive CD to their order.
    /// </summary>
    public class FormAddCDtoOrderController : KioskFormController, FormAddCDtoOrder.IController, FormAddCDtoOrderXL.IController
    {
        #region Constants
        private const string PICTURE_CD_ARCHIVE_PRODUCT_ID_KEY = "PictureCDArchiveProductID";
        private const string PICTURE_CD_UPSELL_PRODUCT_ID_KEY = "PictureCDUpsellProductID";
        private const string STORE_BRAND_CD_ARCHIVE_PRODUCT_ID_KEY = "StoreBrandCDArchiveProductID";

        private const string CD_MEDIA_TYPE = "CD";
        #endregion

        private ICDSetupHelper helperPictureCDClass;

        #region Private
        private LoggingHelper mLog = null;
        /// <summary>
        /// Required attributes,
        /// </summary>
        protected ViewSettings _viewSettings;
        #endregion
        #region Constructors and Destructors
        public FormAddCDtoOrderController( Navigator navigator ) : base ( navigator )
        {
            mLog = new LoggingHelper("FormAddCDtoOrderController");
        }
        #endregion
        #region Overrides to KioskFormController and ViewController
        public ViewChange InitializeKioskFormView()
        {
            // No data to load, let the base class show the view.
            return ViewChange.Show;
        }

        public string[] GetMessageArgs()
        {
            return null;
        }

        public void Timeout()
        {
            Navigate( "continue" );
        }

        public virtual void ThinkAndNavigate(
            ViewSettings settings,
            FormAddCDtoOrder.AddCDDialogEventType buttonpressed,
            bool indexPrint)
        {
            _viewSettings = settings; // save the viewSettings to extract control data later in the AddCD method below. 
            AddCD(buttonpressed, indexPrint);

            if (buttonpressed == FormAddCDtoOrder.AddCDDialogEventType.AllImages)
            {
                Navigate( "archive" );
            }
            else
            {
                Navigate( "continue" );
            }
        }
        #endregion

        public virtual bool ShowIndexPrints()
        {
            // This is for normal Picture CD , Archive and Upsell CD's
            if (MakePictureCD())
            {
                helperPictureCDClass = new SetupPictureCD();
            }
            else
            {
                helperPictureCDClass = new RetailerCDHelper();
            }
            // Check INI file for defaulting index prints.
            bool indexPrintCustomerDialogEnabled = (helperPictureCDClass.MakeIndexPrint.ToLower().Equals("ask"));

            return indexPrintCustomerDialogEnabled;
        }

        public bool MakePictureCD()
        {
            // if STANDARD_CD , then MakePictureCd should be true .
            bool MakePicturecd = true;
            //to support retailer CD
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

            if (sessionState.ContainsKey("selected_cd_type"))
            {
                if ("retailercd" == ((string)sessionState["selected_cd_type"]).ToLower())
                {
                    // Retailer CD
                    MakePicturecd = false;
                }
                else
                {
                    MakePicturecd = true;
                }
            }
            return MakePicturecd;
        }

        public bool ShowIndexPrintsAdditionalCharge
        {
            get
            {
                return State.Contains("FormAddCDtoOrder.ShowIndexPrintCharge");
            }
        }

        /// <summary>
        /// The session's current capture device (session-state "current-capture-device") receives its pictures from a
        /// phone: the XL screens then say that all the files sent are copied.
        /// </summary>
        public bool IsBluetoothOrWifiInput
        {
            get
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                string deviceName = sessionState["current-capture-device"] as string;
                if (string.IsNullOrEmpty(deviceName))
                {
                    return false;
                }
                return Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(deviceName) is Velneto.RetailPlatform.WirelessCapture.IWirelessCapture;
            }
        }

        #region Private Methods
        private void AddCD(FormAddCDtoOrder.AddCDDialogEventType buttonpressed, bool custIndexPrint)
        {
            // Get values from ini file for default value setting.
            bool indexPrint = false;

            if (MakePictureCD())
            {
                helperPictureCDClass = new SetupPictureCD();
            }
            else //to support retailer CD
            {
                helperPictureCDClass = new RetailerCDHelper();
            }
            // Check INI file for defaulting index prints or for getting customer selection for index prints.
            if (ShowIndexPrints())
            {
                indexPrint = custIndexPrint;
            }
            else
            {
                indexPrint = (helperPictureCDClass.MakeIndexPrint.ToLower().Equals("yes"));
            }

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = session.GetBusinessObject("mike") as MIKE;
            Hashtable hSt = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

            // First clear any upsell CD added from customer.
            IProductInstance[] products = mike.GetProducts(ArchiveCDProductID, "");

            for (int i = 0; i < products.Length; i++)
            {
                if (products[i].AllowProductInShoppingCart &&
                    products[i] is ICDProductInstance && 
                    products[i].ClientData.Contains("RenderAllImages"))
                {
                    products[i].Quantity = 0;
                    mike.RemoveProduct(products[i]);
                    break;
                }
            }
            ICDProductInstance cdProduct = null;

            if (buttonpressed == FormAddCDtoOrder.AddCDDialogEventType.AllImages)
            {
                cdProduct = AllImages();
                AddIndex(indexPrint, cdProduct);
            }
            else if (buttonpressed == FormAddCDtoOrder.AddCDDialogEventType.SelectedImages)
            {
                cdProduct = SelectedImages();
                AddIndex(indexPrint, cdProduct);
            }
        }

        private void AddIndex(bool selected, ICDProductInstance cdProduct)
        {
            if (selected == false)
            {
                // Ignore index print, processing is complete.
                return;
            }

            if (cdProduct == null)
            {
                mLog.LogInfo("AddIndex - No CD product instance provided");
                return;
            }

            ICDIndexPrintsSupport cdIndexPrintSupport = cdProduct as ICDIndexPrintsSupport;

            if (cdIndexPrintSupport != null)
            {
                IProductInstance productInstance = cdProduct as IProductInstance;

                //Index prints are not supported for Pakon. Don't add index prints to the CD if product is destined to Pakon
                if (productInstance != null &&
                    productInstance.ProductDestination.Contains(@"DLS"))
                {
                    mLog.LogInfo("Pakon CD, not adding index print");
                    return;
                }

                string[] productCodeOfIndexPrint = null;

                //we see thermal index print product ID in INI file. We must find out corresponding
                //product destination and we are assuming here that the first one is what we want to use.
                string indexPrintDestination = @"68XXLP";
                string thermalIndexPrintsProductID = cdIndexPrintSupport.IndexPrintsProductID;
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(thermalIndexPrintsProductID, "thermal", out productCodeOfIndexPrint);
                if (productCodeOfIndexPrint != null)
                {
                    if (productCodeOfIndexPrint.Length != 0)
                    {
                        indexPrintDestination = productCodeOfIndexPrint[0];
                    }
                }
                cdIndexPrintSupport.IndexPrintsProductDestination = indexPrintDestination;

                // Enable Index Prints for this CD product.
                cdIndexPrintSupport.IndexPrintsForCDProductEnabled = true;
            }
            else
            {
                mLog.LogErr("AddIndex - No ICDIndexPrintsSupport interface is available on the CD product instance provided");
            }
        }
        private ICDProductInstance SelectedImages()
        {
            ICDProductInstance cdProduct = null;

            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable hSt = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

                Hashtable itemCollection = new Hashtable();

                String productID = UpsellCDProductID; ;
                String mediaType = CD_MEDIA_TYPE;
                String productDestination =
                    GetCDProductDestination(productID, mediaType);

                // The CD product is created once after the loop, not once per item.
                foreach (IProductInstance p in mike.GetSelectedProducts())
                {

                    IProductItem[] productItems = p.GetProductItems();

                    for (int i = 0; i < productItems.Length; i++)
                    {
                        if (!itemCollection.ContainsKey(productItems[i].Identifier.ItemID))
                        {
                            IProductItem item = productItems[i].CreateNewItem(
                                productID,
                                productDestination,
                                (string)State["upsell-application-name"],
                                null );
                            itemCollection.Add(productItems[i].Identifier.ItemID, item);
                        }
                    }
                }

                IProductInstance archiveCDProd = mike.CreateProduct(
                    productID,
                    productDestination,
                    mediaType, (string)State["upsell-application-name"]);
                cdProduct = archiveCDProd as ICDProductInstance;
                if (cdProduct == null)
                {
                    throw new Exception("Invalid CD Product Instance.");
                }
                else
                {
                    archiveCDProd.Quantity = 1;
                }

                bool capacityExceeded = false;
                int numProcessed = 0;
                foreach (DictionaryEntry de in itemCollection) 
                {
                    try
                    {
                        IProductItem item = (IProductItem)de.Value;

                        if (cdProduct.CanItemBeAdded(item) == CanItemBeAddedResult.Success)
                        {
                            archiveCDProd.AddProductItem(item);
                        }
                        else
                        {
                            // CD is full
                            capacityExceeded = true;
                            break;
                        }
                        numProcessed++;
                    }
                    catch (Exception e)
                    {
                        mLog.LogErr("Exception starting the copy process SelectedImages exception message = " + e.ToString());
                        capacityExceeded = true;
                        break;
                    }
                }

                if (archiveCDProd.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(archiveCDProd);
                }
                else
                {
                    archiveCDProd.RemoveProductFromOrder();  // Stop sending an empty product with the order to dcprint
                    cdProduct = null;
                }

                if (capacityExceeded == true)
                {
                    DisplayCDPopulationError(
                        itemCollection.Count - numProcessed,
                        false,
                        null);
                }
            }
            catch (Exception exception)
            {
                mLog.LogErr("Exception starting the copy process SelectedImages exception message = " + exception.ToString());
                cdProduct = null;
            }
            return cdProduct;
        }

        private ICDProductInstance AllImages()
        {
            ICDProductInstance cdProduct = null;

            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable hSt = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                ArrayList items = new ArrayList();

                String productID             = ArchiveCDProductID;
                String mediaType             = CD_MEDIA_TYPE;
                String productDestination    = GetCDProductDestination(productID, mediaType);
                // NCC produximity Support - Fix for 952443
                // This issue is with filetype. IF we insert a video Clip in the album, the media type for this changes based on the devices like NCC , RB, KIOSK or 
                // Desktop will change. For proximity catcher, the Video file  will be treated as a Generic file and not an Video File. 
                // To fix this issue, the Input Filter for the InputSource is to be temporarily moved to AUV and reset to the original 
                // after the media type is figured out.
                InputSourceFilter filter = mike.InputTypesFilter;
                mike.InputTypesFilter = InputSourceFilter.AUV;


                IInputSource[] sources;
                if (hSt.Contains("archive-input-source-collection"))
                {
                    sources = mike.GetSources((string)hSt["archive-input-source-collection"]);
                }
                else
                {
                    sources = mike.GetSources((string)hSt["current-input-source-collection"]);
                }
                // The CD product is created once after the loop, not once per item.
                for (int sourceIndex = 0; sourceIndex < sources.Length; sourceIndex++)
                {
                    // Create new item
                    IProductItem item = mike.CreateItem(
                        (IProductItem)null,
                        sources[sourceIndex],
                        productID,
                            productDestination,
                        (string)State["upsell-application-name"],
                        null );
                    items.Add(item);
                }

                IProductInstance archiveCDProd = mike.CreateProduct(
                    productID,
                        productDestination,
                    mediaType, (string)State["upsell-application-name"]);
                cdProduct = archiveCDProd as ICDProductInstance;
                if (cdProduct == null)
                {
                    throw new Exception("Invalid CD Product Instance.");
                }
                else
                {
                    archiveCDProd.Quantity = 1;
                }

                bool badItems = false;
                bool capacityExceeded = false;
                string itemErrorDialogMessage = null;
                int i = 0;

                for (; i < items.Count; i++)
                {
                    try
                    {
                        CanItemBeAddedResult result = cdProduct.CanItemBeAdded((IProductItem)items[i]);

                        if (result == CanItemBeAddedResult.Success)
                        {
                            archiveCDProd.AddProductItem((IProductItem)items[i]);
                        }
                        else if (result == CanItemBeAddedResult.CapacityExceeded)
                        {
                            capacityExceeded = true;

                            string originalFileName = null;
                            originalFileName = ((IProductItem)items[i]).InputSource.Source.OriginalFileName;
                            if (originalFileName == null)
                            {
                                itemErrorDialogMessage = MediaSupport.Instance.GetTextString("FormCDSelectFiles.FileTooBigNullFile");
                            }
                            else
                            {
                                originalFileName = originalFileName.Substring(originalFileName.LastIndexOf("\\") + 1); // strip all but the filename from the full path of file we truncated.
                                itemErrorDialogMessage = MediaSupport.Instance.GetTextStringSubst("FormCDSelectFiles.FileTooBig", new String[] { originalFileName });
                            }
                        }
                        else
                        {
                            badItems = true;
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        mLog.LogErr("Exception processing AllImages exception message = " + e.ToString());
                        badItems = true;
                        break;
                    }
                }
                if (archiveCDProd.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(archiveCDProd);
                }
                else
                {
                    archiveCDProd.RemoveProductFromOrder();// Stop sending an empty product with the order to dcprint
                    cdProduct = null;
                }

                if (badItems == true)
                {
                    DisplayCDPopulationError(
                        items.Count - i,
                        true,
                        null);
                }
                if (capacityExceeded == true)
                {
                    DisplayCDPopulationError(
                        items.Count - i,
                        true,
                        itemErrorDialogMessage);
                }

                // Restore the InutSource filter backup from the temporary move. NCC-953111
                mike.InputTypesFilter = filter;

            }
            catch (Exception exception)
            {
                mLog.LogErr("Exception starting the copy process AllImages exception message = " + exception.ToString());
                cdProduct = null;
            }
            return cdProduct;
        }

        private void DisplayCDPopulationError(int remainingItems, bool isArchiveCD, string dlgMessage)
        {
            KioskMessageBox messageBox = null;
            try
            {
                SetupPictureCD helper = new SetupPictureCD();
                int maxImagesallowedInCD = helper.MaxCDs * helper.MaxPictures;

                messageBox = new KioskMessageBox();
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";

                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.AutoDismissButtonIndex = 0;
                messageBox.AutoDismissSeconds = 0;

                if (dlgMessage != null)
                {
                    messageBox.MessageDatabaseKey = dlgMessage;
                }
                else if (isArchiveCD)
                {
                    string messageKey = @"AddUpsellCD.MaxArchiveLimit";

                    int maxCDs = helper.MaxCDs;

                    //to support retailer CD
                    if (ArchiveCDProductID.IndexOf("RetailerCD") >= 0)
                    {
                        messageKey += ".RetailerCD";
                        RetailerCDHelper helper2 = new RetailerCDHelper();
                        maxCDs = helper2.MaxCDs;
                    }
                    string prompt = MediaSupport.Instance.GetTextStringSubst(messageKey, new String[] { maxCDs.ToString(), remainingItems.ToString() });
                    messageBox.MessageDatabaseKey = prompt;
                }
                else
                {

                    string messageKey = @"DumpNRunProgress.TooManyImages";
                    //to support retailer CD
                    if (UpsellCDProductID.IndexOf("RetailerCD") >= 0)
                    {
                        messageKey += ".RetailerCD";
                        RetailerCDHelper helper2 = new RetailerCDHelper();
                        maxImagesallowedInCD = helper2.MaxCDs * helper2.MaxPictures;  // max number of disks times max number of pictures 
                    }
                    string prompt = MediaSupport.Instance.GetTextStringSubst(messageKey, new String[] { maxImagesallowedInCD.ToString(), remainingItems.ToString() });
                    messageBox.MessageDatabaseKey = prompt;
                }

                messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
                messageBox.ShowDialog();
            }
            catch (Exception e)
            {
                mLog.LogErr("FormAddCDtoOrder - Exception in DisplayCDPopulationError() displaying dialog, exception message = " + e.Message);
            }

            if (messageBox != null)
            {
                messageBox.Dispose();
            }
            messageBox = null;
        }

        /// <summary>
        /// Helper method to get the destination for the CD we are creating/looking at.
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        String GetCDProductDestination(String productID, String mediaType)
        {
            mLog.LogInfo(
                "GetCDProductDestination productID={0} State={1}",
                productID,
                State);
            if (State == null)
            {
                mLog.LogErr("State is null");
            }
            else if (State.Contains("output-immediacy") == false)
            {
                mLog.LogWarn("State does not contain output-immediacy");
            }
            else
            {
                mLog.LogInfo("State[output-immediacy]={0}", State["output-immediacy"]);
            }

            return
                RetailerCDHelper.GetCDProductDestination(
                    productID,
                    State,
                    _viewSettings);
        }

        #region properties used to get/set Price Added CD Archive product ID.
        private string UpsellCDProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_CD_UPSELL_PRODUCT_ID_KEY, "");

                return productID;
            }
        }

        private string ArchiveCDProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_CD_ARCHIVE_PRODUCT_ID_KEY, "");

                //to support StoreBrandCD Archive
                if (MakePictureCD() == false)
                {
                    productID = _viewSettings.Navigator.GetAttribute(STORE_BRAND_CD_ARCHIVE_PRODUCT_ID_KEY, "");
                }

                // RETAILER CD ARCHIVE.. must set the product ID to this, if retailer CD is avaialble in session , but might not be used.
                //bc different media groups use different app names.. this check works regardless whichever app name is in the state.
                RetailerCDHelper helper = new RetailerCDHelper();
                if (helper.RetailerCDRequested(State.TaskId))
                {
                    // maintain this so as not to disrupt other apps.
                    productID = "RetailerCDArchive";
                }

                return productID;
            }
        }
        #endregion
        #endregion
    }
}
