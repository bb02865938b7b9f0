using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.Common;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.PM.ServicePrints;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Mediator class to allow passing of workflow metadata to discrete instances of FormAddUSBToOrder class for USB archive and upsell support.
    /// </summary>
    public class FormAddUSBToOrderController : Velneto.PM.Views.Output.CD.FormAddCDtoOrderController
    {
        #region Private/Protected Members

        protected LoggingHelper _logger;

        protected SetupArchiveUSB _helperPictureUSBClass;

        const string LOCAL_USB_DESTINATION_KEY = "LocalUSBDestination";
        const string USB_MEDIA_TYPE = "RemovableDisk";

        // Product Keys
        const string PICTURE_USB_ARCHIVE_PRODUCT_ID_KEY = "ArchiveUSBProductID";
        const string PICTURE_USB_UPSELL_PRODUCT_ID_KEY = "ArchiveUSBUpsellProductID";

        #endregion

		/// <summary>
		/// Standard constructor for FormAddUSBToOrderController.
		/// </summary>
		/// <param name="navigator">The workflow's navigation manager, for use with a view's "dialog button pressed/workflow branch" conditions</param>
        public FormAddUSBToOrderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormAddUSBToOrderController");
            _helperPictureUSBClass = new SetupArchiveUSB();
        }

        /// <summary>
        /// Override for FormAddCDtoOrderController.  Adds the USB product for the pressed button
        /// and navigates to the archive or continue branch.
        /// </summary>
        /// <param name="settings">The view settings in effect for this controller</param>
        /// <param name="buttonpressed">The type of button pressed (all images, selected images, or no thanks)</param>
        /// <param name="indexPrint">A flag indicating whether this is an index print or not</param>
        public override void ThinkAndNavigate(ViewSettings settings, Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType 
            buttonpressed, bool indexPrint)
        {
            _viewSettings = settings;
            AddUSB(buttonpressed, indexPrint);
            if (buttonpressed == Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.AllImages)
            {
                Navigate("archive");

            }
            else
            {
                Navigate("continue");

            }
        }

        #region USB Processing

        /// <summary>
        /// Helper method to call either AllFiles or SelectedImages depending
        /// on the request type.
        /// </summary>
        /// <param name="buttonpressed">The type of button pressed (all images, selected images, or no thanks)</param>
        /// <param name="custIndexPrint">A flag indicating whether this is an index print or not</param>
        private void AddUSB(Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType buttonpressed, bool custIndexPrint)
        {
            IUSBProductInstance product = null;

            // Package files into the upsell product (SelectedImages) or the archive product (AllImages).
            // "NoThanks" doesn't result in an added product, so we don't process here for that button.

            if (buttonpressed == Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.AllImages)
            {
                product = AllFiles();
            }
            else if (buttonpressed == Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.SelectedImages)
            {
                product = SelectedImages();
            }
        }

        /// <summary>
        /// Create the upsell USB product from the input sources of the items in the selected products.
        /// </summary>
        /// <returns>The USB product instance object to be added to the order</returns>
        private IUSBProductInstance SelectedImages()
        {
            IUSBProductInstance USBProduct = null;
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable localSettingsList = (Hashtable)session.GetBusinessObject("session-state");
                List<IProductItem> newItemList = new List<IProductItem>();

                string productID = UpsellUSBProductID;
                string mediaType = USB_MEDIA_TYPE;
                string productDest = GetUSBProductDestination(productID, mediaType);

                // From the selected products, get their product items.
                // For each item not yet explored, create a new item with the USB product ID.

                Hashtable inputSourcesExplored = new Hashtable();

                foreach (IProductInstance currentProduct in mike.GetSelectedProducts())
                {
                    IProductItem[] itemList = currentProduct.GetProductItems();
                    for (int i = 0; i < itemList.Length; i++)
                    {
                        IProductItem currentItem = itemList[i] as IProductItem;
                        if (!inputSourcesExplored.ContainsKey(currentItem.Identifier.ItemID))
                        {
                            IProductItem newItem = itemList[i].CreateNewItem(productID,
                                productDest, State["upsell-application-name"] as string,
                                null);
                            newItemList.Add(newItem);
                            inputSourcesExplored[currentItem.Identifier.ItemID] = true;
                        }
                    }
                }

                Hashtable inputSourcesProcessed = new Hashtable();

                List<IInputSource> inputSources = new List<IInputSource>();

                for (int i = 0; i < newItemList.Count; i++)
                {
                    if (!inputSourcesProcessed.ContainsKey(newItemList[i].InputSource.Identifier.SourceID))
                    {
                        inputSources.Add(newItemList[i].InputSource);
                        inputSourcesProcessed[newItemList[i].InputSource.Identifier.SourceID] = true;
                    }
                }

                ArrayList fullProductItemList = new ArrayList();
                foreach (IInputSource inpSrc in inputSources)
                {
                    IProductItem fullProductItem = mike.CreateItem((IProductItem)null, inpSrc, productID, productDest,
                        State["upsell-application-name"] as string, null);
                    fullProductItemList.Add(fullProductItem);
                }

                // Create the USB product.
                IProductInstance productinstance = CreateUSBProduct(mike, productID,
                        productDest, mediaType, State["upsell-application-name"] as string);

                AddItemsToProduct(productinstance, fullProductItemList);

                USBProduct = (productinstance as IUSBProductInstance);
                if (USBProduct == null)
                {
                    throw new Exception("Invalid USB Product Instance.");
                }

                // Now add to order
                productinstance.Quantity = 1;

                if (productinstance.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(productinstance);
                }
                else
                {
                    productinstance.RemoveProductFromOrder();
                    USBProduct = null;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception starting the copy process SelectedImages exception message = " + e.Message);
                USBProduct = null;
            }
            return USBProduct;
        }


        /// <summary>
        /// Create the archive USB product, consisting of all file system items and all original input sources selected by the user.
        /// </summary>
        /// <returns>The USB product instance object to be added to the order</returns>
        private IUSBProductInstance AllFiles()
        {
            IUSBProductInstance USBProduct = null;
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable localSettingsList = (Hashtable)session.GetBusinessObject("session-state");
                ArrayList items = new ArrayList();

                string productID = ArchiveUSBProductID;
                string mediaType = USB_MEDIA_TYPE;
                string productDest = GetUSBProductDestination(productID, mediaType);

                // Select all files for the USB
                InputSourceFilter origFilter = mike.InputTypesFilter;
                mike.InputTypesFilter = InputSourceFilter.AllFiles;

                // All Files includes all inputs, movie images, low-resolution movies
                IInputSource[] inputSources = null;

                if (localSettingsList.Contains("archive-input-source-collection") == true)
                {
                    inputSources = mike.GetSources((string)
                    localSettingsList["archive-input-source-collection"]);
                }
                else
                {
                    inputSources = mike.GetSources((string)
                    localSettingsList["current-input-source-collection"]);
                }
                for (int i = 0; i < inputSources.Length; i++)
                {
                    IProductItem item = mike.CreateItem((IProductItem)null, inputSources[i], productID,
                        productDest, State["upsell-application-name"] as string, null);

                    items.Add(item);
                }

                IProductInstance productinstance = CreateUSBProduct(mike, productID,
                productDest, mediaType, State["upsell-application-name"] as string);

                AddItemsToProduct(productinstance, items);

                USBProduct = (productinstance as IUSBProductInstance);


                if (USBProduct == null)
                {
                    throw new Exception("Invalid USB Product Instance.");
                }

                // Now add to order
                productinstance.Quantity = 1;

                if (productinstance.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(productinstance);
                }
                else
                {
                    productinstance.RemoveProductFromOrder();
                    USBProduct = null;
                }

                // Return the original filter setting
                mike.InputTypesFilter = origFilter;
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception starting the copy process AllImages exception message = " + e.Message);
                USBProduct = null;
            }

            return USBProduct;
        }

        /// <summary>
        /// Create a new USB product instance through MIKE.
        /// </summary>
        /// <param name="mike">The MIKE business object</param>
        /// <param name="productID">USB product identifier</param>
        /// <param name="dest">Product destination</param>
        /// <param name="mediaType">Media type of the product</param>
        /// <param name="workflow">Owning application name</param>
        /// <returns>The created product instance</returns>
        private IProductInstance CreateUSBProduct(MIKE mike, string productID, string dest, string mediaType, string workflow)
        {
            IProductInstance productinstance = mike.CreateProduct(productID, dest, mediaType, workflow);
            return productinstance;
        }

        /// <summary>
        /// Given a set of input sources, create USB items and add them to the
        /// specified MIKE product, based on the available USB maximum storage size and the
        /// file size of the input where applicable.
        /// </summary>
        /// <param name="productinstance">Product instance to receive the items</param>
        /// <param name="items">ArrayList of IProductItem items to be added to the product instance</param>
        private void AddItemsToProduct(IProductInstance productinstance, ArrayList items)
        {
            bool oversizedFiles = false;
            bool tooManyFiles = false;
            bool unknownException = false;
            string dlgMessage = null;
            IUSBProductInstance targetProductInstance = productinstance as IUSBProductInstance;

            // Try to fill up this USB till we run out of pictures or 
            // free space on the USB.
            int i;
            for (i = 0; i < items.Count; i++)
            {
                try
                {
                    CanItemBeAddedToUSBResult addItemResult = 
                        targetProductInstance.CanItemBeAdded(items[i] as IProductItem);

                    if (addItemResult == CanItemBeAddedToUSBResult.CanItemBeAdded)
                    {
                        productinstance.AddProductItem(items[i] as IProductItem);
                    }
                    else if (addItemResult == CanItemBeAddedToUSBResult.BadInputFile)
                    {
                        // Target image file is bad or does not exist
                        oversizedFiles = true;
                        string origFile = (items[i] as IProductItem).InputSource.Source.OriginalFileName;
                        if (origFile == null)
                        {
                            dlgMessage = MediaSupport.Instance.GetTextString("FormUSBSelectFiles.FileTooBigNullFile");
                        }
                        else
                        {
                            origFile = origFile.Substring(origFile.LastIndexOf("\\") + 1);
                            dlgMessage = MediaSupport.Instance.GetTextStringSubst(
                                                                    "FormUSBSelectFiles.FileTooBig",
                                                                    new string[] { origFile });
                        }
                    }
                    else //  Returned (int)CanItemBeAddedToUSBResult.TooManyFiles
                    {
                        // There are no files left to add
                        // This will only happen to an AllFiles request, but stop adding if a SelectedImages request
                        // for some reason is too big (should've been caught elsewhere).
                        tooManyFiles = true;
                        break;
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception processing AllFiles exception message = " + e.Message);
                    unknownException = true;
                    break;
                }
            }

            // There were too many files to fit on the USB
            if (tooManyFiles)
            {
                DisplayUSBPopulationError((items.Count - i), true, null);
            }
            // We bypassed some files that were too big to fit on the USB
            if (oversizedFiles)
            {
                DisplayUSBPopulationError((items.Count - i), true, dlgMessage);
            }
            // Unknown
            if (unknownException)
            {
                if (RBMHelper.Enabled)
                {
                    RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"),
                    "ORDER_FAIL", "Order Failed",
                    "FormAddUSBToOrder.BadInputs");

                    // Wait to let MMX process Sys/order_fail
                    Thread.Sleep(2000);

                    // Clear Dev/Usb alert
                    RBMHelper.WriteComponentAlertMsgFile(
                    RBMHelper.GetRBMAlertSourceName("KPK_SYS"),
                    "DV_ST1", "Device Found", "");
                }
                DisplayUSBPopulationError((items.Count - i), true, "FormAddUSBToOrder.BadInputs");
            }
        }

        #endregion USB processing

        #region Upsell symbol retrieval
        /// <summary>
        /// Helper method to display an error dialog to the user
        /// </summary>
        /// <param name="remainingItems">Number of remaining items that could not be placed on the USB</param>
        /// <param name="isArchiveUSB">True if this was an archive request, false if upsell request</param>
        /// <param name="dlgMessage">Optional dialog message to expand upon the generic "too many files" message</param>
        private void DisplayUSBPopulationError(int remainingItems, bool isArchiveUSB, string dlgMessage)
        {
            KioskMessageBox kiosk_mc = null;
            string msg;
            if (dlgMessage != null)
            {
                msg = dlgMessage;
            }
            else
            {
                msg = MediaSupport.Instance.GetTextStringSubst("AddUpsellUSB.MaxArchiveLimit", new string[] { _helperPictureUSBClass.MaxUSBsToSpan.ToString(), remainingItems.ToString() });
            }
            
            try
            {
                // Display the dialog to inform the customer and get the prompt response
                kiosk_mc = new KioskMessageBox();
                kiosk_mc.ButtonDatabaseKeys = "Dialog.Button.OK";
                kiosk_mc.LabelDatabaseKeys = "Common.OK";
                kiosk_mc.AutoDismissButtonIndex = 0;
                kiosk_mc.AutoDismissSeconds = 0;
                kiosk_mc.MessageDatabaseKey = msg;
                kiosk_mc.BackgroundDatabaseKey = "Dialog.Background.Info";
                kiosk_mc.ShowDialog();
            }
            catch (Exception e)
            {
                _logger.LogErr("FormAddUSBtoOrder - Exception in DisplayUSBPopulationError() displaying dialog, exception message = " + e.Message);
            }
            if (kiosk_mc != null)
            {
                kiosk_mc.Dispose();
            }
            kiosk_mc = null;
        }
        #endregion Upsell symbol retrieval

        #region Product retrieval

        /// <summary>
        /// Helper method to retrieve the destination for the specified USB product type, either from the
        /// local navigation settings and/or the product service.
        /// </summary>
        /// <param name="productID">USB product for which retrieve a destination</param>
        /// <param name="mediaType">Currently always expected to be RemovableDisk</param>
        /// <returns>Product destination string</returns>
        private string GetUSBProductDestination(string productID, string mediaType)
        {
            string productDest = _viewSettings.Navigator.GetAttribute(LOCAL_USB_DESTINATION_KEY, "");
            string fallBackDestination = productDest;
            string[] USBDestinationsAvailable = null;
            bool reqOriginatedfromBTCClient = false;
            try
            {
                string destination = (string)State["Destination"];
                if (destination.Equals("BehindTheCounterThermal"))
                {
                    reqOriginatedfromBTCClient = true;
                }
            }
            catch {}
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaType, reqOriginatedfromBTCClient, out USBDestinationsAvailable);
            if (USBDestinationsAvailable == null || USBDestinationsAvailable.Length == 0)
            {
                productDest = fallBackDestination;
            }
            else if (USBDestinationsAvailable != null && USBDestinationsAvailable.Length > 0)
            {
                productDest = USBDestinationsAvailable[0];
            }
            return productDest;
        }

        #endregion Product retrieval

        #region Private properties

        private string UpsellUSBProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_USB_UPSELL_PRODUCT_ID_KEY, "");
                return productID;
            }
        }

        private string ArchiveUSBProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_USB_ARCHIVE_PRODUCT_ID_KEY, "");
                return productID;
            }
        }

        #endregion Private properties
    }
}
