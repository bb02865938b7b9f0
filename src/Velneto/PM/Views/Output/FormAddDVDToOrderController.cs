using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System;
using System.Collections;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Threading;
using Velneto.PM.Views.Output.CD;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Output 
{
	/// <summary>
	/// Controller for FormAddDVDToOrder.
	/// </summary>
	public class FormAddDVDToOrderController : FormAddCDtoOrderController 
	{
        protected LoggingHelper _logger;
        protected SetupArchiveDVD _helperPictureDVDClass;

        private const string LOCAL_DVD_DESTINATION_KEY = "LocalDVDDestination";
        private const string DVD_MEDIA_TYPE = "DVD";
        private const string PICTURE_DVD_ARCHIVE_PRODUCT_ID_KEY = "PictureDVDArchiveProductID";
        private const string PICTURE_DVD_UPSELL_PRODUCT_ID_KEY = "PictureDVDUpsellProductID";
        private const string INCLUDE_SLIDESHOW_KEY = "IncludeSlideshow";

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="FormAddDVDToOrderController"/> class.
		/// </summary>
		/// <param name="navigator">
		/// The navigator to use to navigate to other forms in the process.
		/// </param>
		/// <exception cref="ArgumentException">
		/// When navigator is <see langword="null"/>.
		/// </exception>
		public FormAddDVDToOrderController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormAddDVDToOrderController");
            _helperPictureDVDClass = new SetupArchiveDVD();
		}

		
		/// <summary>
		/// Adds the DVD to the order and navigates on.
		/// </summary>
		public override void ThinkAndNavigate(ViewSettings settings, Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType buttonpressed, bool indexPrint)
		{
				_viewSettings = settings;
				AddDVD(buttonpressed, indexPrint);
				if (buttonpressed == Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.AllImages)
				{
					//if track2 then go to PromoPrintsVariant else continue
					this.Navigate("archive");
				}
				else
				{
					this.Navigate("continue");
				}
			}

		public override bool ShowIndexPrints()
		{
			bool result = _helperPictureDVDClass.MakeIndexPrint.ToLower().Equals("ask");
			return result;
		}	

		#region Methods for Picture DVD index prints

		/// <summary>
		/// AddDVD -- Creates the DVD product for the pressed button, adds it to the order
		/// and adds index prints if wanted.
		/// </summary>
		/// <param name="buttonpressed"></param>
		/// <param name="custIndexPrint"></param>
        private void AddDVD(FormAddCDtoOrder.AddCDDialogEventType buttonpressed, bool custIndexPrint)
        {
            // Do not offer the customer if the index print button is enabled
            bool includeIndex = false;
            if (this.ShowIndexPrints())
            {
                includeIndex = custIndexPrint;
            }
            else
            {
                //we are not showing custpage, lets see if our buttongroup is turned on
                includeIndex = (_helperPictureDVDClass.MakeIndexPrint.ToLower().Equals("yes"));
            }

            //use the helper object to get the country specific information
            IDVDProductInstance dvdProduct = null;

            if (buttonpressed == FormAddCDtoOrder.AddCDDialogEventType.AllImages)
            {
                dvdProduct = AllFiles();
                AddIndex(includeIndex, dvdProduct);
            }
            else if (buttonpressed == FormAddCDtoOrder.AddCDDialogEventType.SelectedImages)
            {
                dvdProduct = SelectedImages();
                AddIndex(includeIndex, dvdProduct);
            }
               
        }

        /// <summary>
        /// AddIndex -- 
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="dvdProduct"></param>
        private void AddIndex(bool selected, IDVDProductInstance dvdProduct)
        {
            if (!selected)
                return;

            if (dvdProduct == null)
            {
                _logger.LogInfo(@"AddIndex - No DVD product instance provided");
                return;
            }

            IDVDIndexPrintsSupport dvdIndexSupport = dvdProduct as IDVDIndexPrintsSupport;
            if (dvdIndexSupport != null)
            {
                string[] availableDestinations = null;
                string destination = "68XXLP";

                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(dvdIndexSupport.DVDIndexPrintsProductID, "thermal", out availableDestinations);
                if (availableDestinations != null && availableDestinations.Length > 0)
                {
                    destination = availableDestinations[0];
                }

                dvdIndexSupport.DVDIndexPrintsProductDestination = destination;
                dvdIndexSupport.IndexPrintsForDVDProductEnabled = true;

                ISlideshowSupport currentSlideshowSupport = dvdIndexSupport as ISlideshowSupport;
                IProductItem[] inputsToIndexPrint = null;
                if (currentSlideshowSupport != null && this.IncludeSlideshow)
                {
                    inputsToIndexPrint = currentSlideshowSupport.SlideshowInputs();
                }
                if (inputsToIndexPrint == null || inputsToIndexPrint.Length == 0)
                {
                    IProductInstance currentProductInstance = dvdProduct as IProductInstance;
                    inputsToIndexPrint = (currentProductInstance != null) ? currentProductInstance.GetProductItems() : null;
                }
                if (inputsToIndexPrint == null)
                {
                    inputsToIndexPrint = new IProductItem[0];
                }
                foreach (IProductItem currentProductItem in inputsToIndexPrint)
                {
                    dvdIndexSupport.AddIndexPrintInput(currentProductItem);

                }
            }
            else
            {
                _logger.LogErr(@"AddIndex - No IDVDIndexPrintsSupport interface is available on the DVD product instance provided");
            }
        }

        /// <summary>
        /// SelectedImages --   Takes the list of selected products, joins them into a single list of 
        /// items and then creates the DiscProduct object to be sent to output.
        /// </summary>
        /// <returns>an IDVD</returns>
        private IDVDProductInstance SelectedImages()
        {
            IDVDProductInstance dvdProduct = null;

            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

                // Get all the inputs needed to make multiple or single DVD's
                //
                ArrayList combinedItems = new ArrayList();
                string productID = this.UpsellDVDProductID;
                string mediaType = DVD_MEDIA_TYPE;
                string destination = GetDVDProductDestination(productID, mediaType);

                Hashtable alreadyAdded = new Hashtable();
                IProductInstance[] productInstances = mike.GetSelectedProducts();
                foreach (IProductInstance currentProductInstance in productInstances)
                {
                    IProductItem[] items = currentProductInstance.GetProductItems();
                    for (int jj = 0; jj < items.Length; jj++)
                    {
                        IProductItem currentItem = items[jj];
                        if (!alreadyAdded.ContainsKey(currentItem.Identifier.ItemID))
                        {
                            IProductItem newItem = items[jj].CreateNewItem(productID, destination, (string)this.State["upsell-application-name"], null);
                            combinedItems.Add(newItem);
                            alreadyAdded[currentItem.Identifier.ItemID] = true;
                        }
                    }
                }

                // Create a disc product, shove the items into it
                //
                IProductInstance discForAssembler = CreateDiscProduct(mike, productID, destination, mediaType, (string)this.State["upsell-application-name"]);
                AddItemsToProduct(discForAssembler, combinedItems);
                AddSlideshow(discForAssembler, combinedItems);

                // Get out all the info, add item to order
                //
                dvdProduct = discForAssembler as IDVDProductInstance;

                if (dvdProduct == null)
                {
                    throw new Exception("Invalid DVD Product Instance.");
                }

                discForAssembler.Quantity = 1;
                if (discForAssembler.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(discForAssembler);
                }
                else
                {
                    discForAssembler.RemoveProductFromOrder();
                    dvdProduct = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception starting the copy process SelectedImages exception message = " + ex.Message);
                dvdProduct = null;
            }

            return dvdProduct;
        }

        /// <summary>
        /// AllFiles -- Takes the inputs from the backup and drops them into a new IDVD object to be
        /// sent to output.  The function uses the inputSourceCollection for the IDVD object.
        /// </summary>
        /// <returns></returns>
        private IDVDProductInstance AllFiles()
        {
            // Initialize a local IDVD
            //
            IDVDProductInstance dvdProduct = null;

            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

                ArrayList iinputList = new ArrayList();
                string productID = this.ArchiveDVDProductID;
                string mediaType = DVD_MEDIA_TYPE;
                string destination = GetDVDProductDestination(productID, mediaType);

                InputSourceFilter oldFilter = mike.InputTypesFilter;
                mike.InputTypesFilter = InputSourceFilter.All;
                IInputSource[] inputSources;
                if (sessionState.Contains("archive-input-source-collection"))
                {
                    inputSources = mike.GetSources((string)sessionState["archive-input-source-collection"]);
                }
                else
                {
                    inputSources = mike.GetSources((string)sessionState["current-input-source-collection"]);
                }
                for (int ii = 0; ii < inputSources.Length; ii++)
                {
                    IProductItem item = mike.CreateItem((IProductItem)null, inputSources[ii], productID, destination, (string)this.State["upsell-application-name"], null);
                    iinputList.Add(item);
                }

                // Create a disc product, shove the items into it
                //
                IProductInstance discForAssembler = CreateDiscProduct(mike, productID, destination, mediaType, (string)this.State["upsell-application-name"]);
                AddItemsToProduct(discForAssembler, iinputList);
                AddSlideshow(discForAssembler, iinputList);

                // Get out all the info, add item to order
                //
                dvdProduct = discForAssembler as IDVDProductInstance;

                if (dvdProduct == null)
                {
                    throw new Exception("Invalid DVD Product Instance.");
                }

                discForAssembler.Quantity = 1;
                if (discForAssembler.NumberOfItemsInProduct > 0)
                {
                    mike.AddProduct(discForAssembler);
                }
                else
                {
                    discForAssembler.RemoveProductFromOrder();
                    dvdProduct = null;
                }

                mike.InputTypesFilter = oldFilter;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception starting the copy process AllImages exception message = " + ex.Message);
                dvdProduct = null;
            }

            return dvdProduct;
        }

        /// <summary>
        /// CreateDiscProduct -- This will create our disc product and add it to the mike object.
        /// </summary>
        /// <param name="mike"></param>
        /// <param name="productID"></param>
        /// <param name="dest"></param>
        /// <param name="mediaType"></param>
        /// <param name="workflow"></param>
        /// <returns></returns>
        IProductInstance CreateDiscProduct(MIKE mike, string productID, string dest, string mediaType, string workflow)
        {
            IProductInstance discToAssemble = mike.CreateProduct(productID, dest, mediaType, workflow);
            return discToAssemble;
        }

        /// <summary>
        /// AddItemsToProduct -- Assembles the CreateProduct with the list of inputs passed to
        /// the function.  The function continues until either all the inputs have been added, or
        /// the media has filled.
        /// </summary>
        /// <param name="productinstance"></param>
        /// <param name="items"></param>
        void AddItemsToProduct(IProductInstance productinstance, ArrayList items)
        {
            //Let the desktop people know something is very very wrong.
            //We have passed CD items to the disc product.
            bool badInput = false;
            bool tooBigInput = false;
            bool other = false;
            string otherJustification = null;
            IDVDProductInstance dvdProductInstance = productinstance as IDVDProductInstance;
            int ii = 0;
            for (; ii < items.Count; ii++)
            {
                try
                {
                    CanItemBeAddedToDVDResult canAdd = dvdProductInstance.CanItemBeAdded((IProductItem)items[ii]);
                    if (canAdd == CanItemBeAddedToDVDResult.OK)
                    {
                        productinstance.AddProductItem((IProductItem)items[ii]);
                    }
                    else if (canAdd == CanItemBeAddedToDVDResult.TooBig)
                    {
                        //One item did not fit on the device
                        //Just skip the file this time since it will fit on the next DVD.
                        tooBigInput = true;

                        string filename = ((IProductItem)items[ii]).InputSource.Source.OriginalFileName;
                        if (filename == null)
                        {
                            otherJustification = MediaSupport.Instance.GetTextString("FormDVDSelectFiles.FileTooBigNullFile");
                        }
                        else
                        {
                            filename = filename.Substring(filename.LastIndexOf("\\") + 1);
                            otherJustification = MediaSupport.Instance.GetTextStringSubst("FormDVDSelectFiles.FileTooBig", new string[] { filename });
                        }
                    }
                    else
                    {
                        //Either this file(s) type is not supported on this device or the device is full.
                        //The DesktopPM sends USB all file types.  The DesktopFS sends CD files which are
                        //of type link and image which are not supported on DVD.  So we will have to stop
                        //adding to this disc once we hit one and go with what we got, and create as
                        //many discs as need be.
                        badInput = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception processing AllFiles exception message = " + ex.Message);
                    other = true;
                    break;
                }
            }
            if (badInput)
            {
                DisplayDVDPopulationError(items.Count - ii, true, null);
            }

            if (tooBigInput)
            {
                DisplayDVDPopulationError(items.Count - ii, true, otherJustification);
            }

            if (other)
            {
                if (RBMHelper.Enabled)
                {
                    RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "ORDER_FAIL", "Order Failed", "FormAddDVDToOrder.BadInputs");
                    // A short wait so we can refresh the kiosk status after the order failed.
                    Thread.Sleep(2000);
                    RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "DV_ST1", "Device Found", "");
                }

                DisplayDVDPopulationError(items.Count - ii, true, "FormAddDVDToOrder.BadInputs");
            }
        }

        public void AddSlideshow(IProductInstance productinstance, ArrayList items)
        {
            if (this.IncludeSlideshow)
            {
                int numItemsInSlide = 0;
                int helperMaxPictures = _helperPictureDVDClass.MaxPicturesSlide;
                if (_helperPictureDVDClass.DVDFormat.ToUpper() == "NTSC")
                {
                    productinstance.SetAttribute("format", Velneto.RetailPlatform.BusinessObjects.DVDFormat.NTSC);
                }
                else
                {
                    productinstance.SetAttribute("format", Velneto.RetailPlatform.BusinessObjects.DVDFormat.PAL);
                }
                productinstance.SetAttribute("aspectRatio", Velneto.RetailPlatform.BusinessObjects.DVDAspectRatio.ASPECT_ratio_4_3);
                ISlideshowSupport slideshowSupport = productinstance as ISlideshowSupport;
                if (slideshowSupport != null)
                {
                    slideshowSupport.IncludeSlideshowOnDVD = true;
                    slideshowSupport.MaxInputsAllowedInSlideshow = helperMaxPictures;
                }
                foreach (IProductItem currentItem in items)
                {
                    if (numItemsInSlide < helperMaxPictures || helperMaxPictures <= 0)
                    {
                        if (currentItem.InputSource.Source is IImageSource && slideshowSupport != null)
                        {
                            slideshowSupport.AddSlideshowInput(currentItem);
                            numItemsInSlide++;
                        }
                    }
                }
            }
        }

        private void DisplayDVDPopulationError(int remainingItems, bool isArchiveDVD, string dlgMessage)
        {
            KioskMessageBox messageDialog = null;

            string droppedMsg;
            if (dlgMessage != null)
                droppedMsg = dlgMessage;
            else
                droppedMsg = MediaSupport.Instance.GetTextStringSubst("AddUpsellDVD.MaxArchiveLimit", new string[] { this._helperPictureDVDClass.MaxDVDsToSpan.ToString(), remainingItems.ToString() });

            try
            {
                messageDialog = new KioskMessageBox();
                messageDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageDialog.LabelDatabaseKeys = "Common.OK";
                messageDialog.AutoDismissButtonIndex = 0;
                messageDialog.AutoDismissSeconds = 0;
                messageDialog.MessageDatabaseKey = droppedMsg;
                messageDialog.BackgroundDatabaseKey = "Dialog.Background.Info";

                messageDialog.ShowDialog();
            }
            catch (Exception e)
            {
                _logger.LogErr("FormAddDVDtoOrder - Exception in DisplayDVDPopulationError() displaying dialog, exception message = " + e.Message);
            }

            if (messageDialog != null)
                messageDialog.Dispose();

            messageDialog = null;
        }

        private string GetDVDProductDestination(string productID, string mediaType)
        {
            string localCommsDestination = _viewSettings.Navigator.GetAttribute(LOCAL_DVD_DESTINATION_KEY, "");
            string destination = localCommsDestination;
            string[] availableDestinations = null;

            bool useBTCThermal = false;
            try
            {
                string passdest = (string)this.State["Destination"];
                if (passdest.Equals("BehindTheCounterThermal"))
                {
                    useBTCThermal = true;
                }
            }
            catch { }
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaType, useBTCThermal, out availableDestinations);
            if (availableDestinations == null || availableDestinations.Length == 0)
            {
                destination = localCommsDestination;
            }
            else if (availableDestinations != null && availableDestinations.Length > 0)
            {
                destination = availableDestinations[0];
            }

            return destination;
        }

		#endregion

        #region DVD Properties
        private string UpsellDVDProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_DVD_UPSELL_PRODUCT_ID_KEY, "");
                return productID;
            }
        }

        private string ArchiveDVDProductID
        {
            get
            {
                string productID = _viewSettings.Navigator.GetAttribute(PICTURE_DVD_ARCHIVE_PRODUCT_ID_KEY, "");
                return productID;
            }
        }

        private bool IncludeSlideshow
        {
            get
            {
                bool includeSlideShow = false;

                if (State.Contains(INCLUDE_SLIDESHOW_KEY))
                {
                    string includeSlideShowFromForm = State[INCLUDE_SLIDESHOW_KEY] as string;
                    if (includeSlideShowFromForm != null && 0 < includeSlideShowFromForm.Length)
                    {
                        bool.TryParse(includeSlideShowFromForm, out includeSlideShow);
                    }
                }

                return includeSlideShow;
            }
        }
        #endregion
	}
}
