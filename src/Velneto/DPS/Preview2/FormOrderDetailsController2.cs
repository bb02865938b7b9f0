using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using System.IO;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// Summary description for Order Details Controller.
    /// </summary>
    public class FormOrderDetailsController2 : FormPreviewBase2Controller, FormOrderDetails2.IOrderDetails, FormPreviewBase2.IPreviewBase2
    {
        private LoggingHelper _log;
        private List<MediaSurface> _lstSurfaces;
        protected IRow[] _BOProducts;
        private List<IRow> _BOFrames;
        private List<FinishInsList> _BOFinishIns;
        private IRow _BOCustomer;
        private IRow _BOOrder;
        protected IBOFactory _BOFactory;                                // use this for fetching business objects
                                                                        // this now obtained from MultiheadHelper 
        protected int _orderIdForAssetsImported = -1;

        private bool _showinputimages = true;
                
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator"></param>
        public FormOrderDetailsController2(Navigator navigator):base(navigator)
        {
            _log = new LoggingHelper("OrderDetailsController2");
        }
        #endregion

        #region IOrderDetails interface
        /// <summary>
        /// GetData is called by the view to get the value of a text field
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetData(OrderDetailsTextFields field)
        {
            string strValue = " ";

            switch (field)
            {
                case OrderDetailsTextFields.ClearCaption:
                    strValue = ClearCaption;
                    break;
                case OrderDetailsTextFields.Email:
                    strValue = Email;
                    break;
                case OrderDetailsTextFields.EstimatedCompletionTime:
                    if (IsOrderComplete)
                    {
                        if (CompletionTime.Length > 2)
                        {
                            strValue = Velneto.DPS.AppObjects.DateTimeHelper.I18Ndate(DateTime.Parse(CompletionTime));
                        }
                    }
                    else
                    {
                        if (EstimatedTime.Length > 2)
                        {
                            strValue = Velneto.DPS.AppObjects.DateTimeHelper.I18Ndate(DateTime.Parse(EstimatedTime));
                        }
                    }
                    break;
                case OrderDetailsTextFields.ConsumerTrackingNumber:
                    strValue = TrackingNumber;
                    break;
                case OrderDetailsTextFields.WebsiteBrandingString:
                    strValue = BrandingString;
                    break;
                case OrderDetailsTextFields.FirstName:
                    strValue = FirstName;
                    break;
                case OrderDetailsTextFields.ImageProcessing:
                    strValue = ImageProcessing;
                    break;
                case OrderDetailsTextFields.InputSource:
                    strValue = InputSource;
                    break;
                case OrderDetailsTextFields.LastName:
                    strValue = LastName;
                    break;
                case OrderDetailsTextFields.OrderID:
                    strValue = OrderID;
                    break;
                case OrderDetailsTextFields.OrderSource:
                    strValue = OrderSource;
                    break;
                case OrderDetailsTextFields.PhoneNumber:
                    strValue = PhoneNum;
                    break;
                case OrderDetailsTextFields.PickupTime:
                    if (PickupTime.Length > 2)
                    {
                        strValue = Velneto.DPS.AppObjects.DateTimeHelper.I18Ndate(DateTime.Parse(PickupTime));
                    }
                    break;
                case OrderDetailsTextFields.PrintSurface:
                    strValue = PrintSurface;
                    break;
                case OrderDetailsTextFields.Priority:
                    strValue = Priority;
                    break;
                case OrderDetailsTextFields.TotalImages:
                    strValue = ImageCount;
                    break;
                case OrderDetailsTextFields.WhiteBorder:
                    strValue = WhiteBorder;
                    break;
            }

            return strValue;
        }

        /// <summary>
        /// GetLabel is called by the view to get the label of a text field
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetLabel(OrderDetailsTextFields field)
        {
            string strLabel = " ";

            switch (field)
            {
                case OrderDetailsTextFields.ClearCaption:
                    strLabel = "FormOrderSettings.lblFrontPrintShort";
                    break;
                case OrderDetailsTextFields.Email:
                    strLabel = "FormEnterOrder.lblEmail";
                    break;
                case OrderDetailsTextFields.EstimatedCompletionTime:
                    if (IsOrderComplete)
                    {
                        strLabel = "FormOrderDetails.lblCompletionTime";
                    }
                    else
                    {
                        strLabel = "FormOrderDetails.lblEstimatedCompletionTime";
                    }
                    break;
                case OrderDetailsTextFields.FirstName:
                    strLabel = "FormManageOrders.lblFirstname";
                    break;
                case OrderDetailsTextFields.ConsumerTrackingNumber:
                    strLabel = "FormOrderDetails.lblTrackingNumber";
                    break;
                case OrderDetailsTextFields.WebsiteBrandingString:
                    strLabel = "FormOrderDetails.lblBrandingString";
                    break;
                case OrderDetailsTextFields.ImageProcessing:
                    strLabel = "FormOrderSettings.lblKPT";
                    break;
                case OrderDetailsTextFields.InputSource:
                    strLabel = "FormOrderDetails.lblInputSource";
                    break;
                case OrderDetailsTextFields.LastName:
                    strLabel = "FormManageOrders.lblLastname";
                    break;
                case OrderDetailsTextFields.OrderID:
                    strLabel = "FormEnterOrder.lblOrderNumber";
                    break;
                case OrderDetailsTextFields.OrderSource:
                    strLabel = "FormOrderDetails.lblOrderSource";
                    break;
                case OrderDetailsTextFields.PhoneNumber:
                    strLabel = "FormManageOrders.lblPhone";
                    break;
                case OrderDetailsTextFields.PickupTime:
                    strLabel = "FormOrderDetails.lblPickupTime";
                    break;
                case OrderDetailsTextFields.PrintSurface:
                    strLabel = "FormOrderDetails.lblMediaSurface";
                    break;
                case OrderDetailsTextFields.Priority:
                    strLabel = "FormManageOrders.lblPriority";
                    break;
                case OrderDetailsTextFields.TotalImages:
                    strLabel = "FormPreview.TotalImages";
                    break;
                case OrderDetailsTextFields.WhiteBorder:
                    strLabel = "FormEnterOrder.lblWhiteBorders";
                    break;
            }
            return strLabel;
        }

        /// <summary>
        /// Number of products
        /// </summary>
        public int FinishInfoNumofProducts
        {
            get
            {
                if (_BOProducts == null)
                {
                    return 0;
                }
                if (_BOFinishIns == null)
                {
                    return 0;
                }
                return _BOFinishIns.Count;
            }
        }
        /// <summary>
        /// Number of finishing instructions for a product
        /// </summary>
        /// <param name="prodnum"></param>
        /// <returns></returns>
        public int FinishInfoNumofInstructs(int prodnum)
        {
            if (_BOProducts == null)
            {
                return 0;
            }
            if (_BOFinishIns == null)
            {
                return 0;
            }
            return _BOFinishIns[prodnum].inslist.Length;
        }
        /// <summary>
        /// Product name for a specific product
        /// </summary>
        /// <param name="prodnum"></param>
        /// <returns></returns>
        public string FinishInfoProduct(int prodnum)
        {
            if (_BOProducts == null)
            {
                return " ";
            }
            if (_BOFinishIns == null)
            {
                return " ";
            }
            return _BOFinishIns[prodnum].productid;
        }
        /// <summary>
        /// Finishing instruction name and value 
        /// </summary>
        /// <param name="prodnum"></param>
        /// <param name="instructsnum"></param>
        /// <returns></returns>
        public string FinishInfoProductCategory(int prodnum, int instructsnum)
        {
            if (_BOProducts == null)
            {
                return " ";
            }
            if (_BOFinishIns == null)
            {
                return " ";
            }
            return _BOFinishIns[prodnum].inslist[instructsnum]["localizedname"].ToString();
        }
        /// <summary>
        /// Finishing Instruction Value
        /// </summary>
        /// <param name="prodnum"></param>
        /// <param name="instructsnum"></param>
        /// <returns></returns>
        public string FinishInfoProductInstructs(int prodnum, int instructsnum)
        {
            if (_BOProducts == null)
            {
                return " ";
            }
            if (_BOFinishIns == null)
            {
                return " ";
            }
            return _BOFinishIns[prodnum].inslist[instructsnum]["localizedvalue"].ToString();
        }
        #endregion

        #region Business objects methods
        /// <summary>
        /// Load all the information needed for the form, using business objects
        /// </summary>
        public void LoadOrderData()
        {
            try
            {
                ImportOrderAssetsIfRequired();
                _BOOrder = (IRow)_BOFactory.GetBO("Order", int.Parse(_orderid));
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get order: " + _orderid + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Load in the customer information
        /// </summary>
        public void LoadCustomerData()
        {
            try
            {
                _BOCustomer = (IRow)_BOOrder.GetChild("Customer");
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get customer: "  + _orderid + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Load in the Frame info
        /// </summary>
        public void LoadFrameData()
        {
            try
            {
                // Get the frames
                IRowCollection ISCollection = (IRowCollection)_BOOrder.GetChild("SourceCollection");
                IRow[] ISRows = ISCollection.GetRows(true);
                _BOFrames = new List<IRow>();
                for (int i = 0; i < ISRows.Length; i++) // should be 1 for each frame
                {
                    IRowCollection FCollection = (IRowCollection)ISRows[i].GetChild("FrameCollection");
                    IRow[] FRows = FCollection.GetRows(true);
                    for (int j = 0; j < FRows.Length; j++) // probably 1
                    {
                        _BOFrames.Add(FRows[j]);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get frames: " + _orderid + e.Message + e.StackTrace);
            }
        }
        /// <summary>
        /// Load in the product info
        /// </summary>
        public void LoadProductData()
        {
            try
            {
                // Get the products
                IRowCollection productsCollection = (IRowCollection)_BOOrder.GetChild("ProductCollection");
                _BOProducts = productsCollection.GetRows(true);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get products: " + _orderid + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Load in the finishing instruction info
        /// </summary>
        public void LoadFinishingInstructions()
        {
            try
            {
                // Get the products
                _BOFinishIns = new List<FinishInsList>();
                for (int prodnum = 0; prodnum < _BOProducts.Length; prodnum++)
                {
                    IRowCollectionWithMandatoryFields productionfinishlist = (IRowCollectionWithMandatoryFields)_BOProducts[prodnum].GetChild("FinishingInstructionsCollection");
                    IRow[] instructsrows = productionfinishlist.GetRows(true);
                    if (instructsrows != null && instructsrows.Length > 0)
                    {
                        FinishInsList lstinstructspparproudct = new FinishInsList();
                        lstinstructspparproudct.productid = _BOProducts[prodnum]["fulfilledproductidentifier"].ToString();
                        lstinstructspparproudct.inslist = instructsrows;
                        _BOFinishIns.Add(lstinstructspparproudct);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get finishing instructions: " + _orderid + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Get the toal number of products or input images from the business object
        /// </summary>
        public int TotalNumProducts
        {
            get
            {
                int numproducts = 0;
                try
                {
                    if (_showinputimages)
                    {
                        numproducts = _BOFrames.Count;
                    }
                    else
                    {
                        numproducts = _BOProducts.Length;
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught trying to get TotalNumProducts. " + e.Message + e.StackTrace);
                }
                return numproducts;
            }
        }

        /// <summary>
        /// Load in the thumbnail info for the specified product or input image
        /// </summary>
        /// <param name="index">index of the product or input image</param>
        public void LoadThumbnailData(int index)
        {
            try
            {
                if (_showinputimages)
                {
                    LoadInputImages(index);
                }
                else
                {
                    LoadProductData(index);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to get product images: " + _orderid + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Load in the thumbnail info for the specified product
        /// </summary>
        /// <param name="index">index of the product</param>
        private void LoadProductData(int index)
        {
            IRow _BOProduct = _BOProducts[index];
            PreviewProductImage productImageInfo = new PreviewProductImage();
            productImageInfo._accepted = true;
            productImageInfo._selected = false;
            productImageInfo._editable = false;

            productImageInfo._productName = _BOProduct["fulfilledproductidentifier"].ToString(); // product name
            productImageInfo._productUID = _BOProduct["productid"].ToString(); // product id;

            // need to get file name wiht the product
            IProductInputCollection prodictinputscol = (IProductInputCollection)_BOProduct.GetChild("ImageNodeCollection");
            IRow[] prodictinputrows = prodictinputscol.GetRows(true);
            string strfilename = " ";
            if (prodictinputrows == null || prodictinputrows.Length == 0 || prodictinputrows.Length > 1)
            {
                productImageInfo._filename = " ";
            }
            else
            {
                // get the frame id for associating with the frame object
                string frameidforone = prodictinputrows[0]["frameid"].ToString();


                foreach (IRow onefram in _BOFrames)
                {
                    if (onefram["frameid"].ToString() == frameidforone)
                    {
                        IRowCollection frameImageCollection = (IRowCollection)onefram.GetChild("ImageCollection");
                        IRow[] frameImageRows = frameImageCollection.GetRows(true);
                        strfilename = frameImageRows[0]["ImageFile"].ToString();
                        break;
                    }
                }


                productImageInfo._filename = strfilename;
            }
            try
            {
                switch (_BOProduct["factoryid"].ToString())
                {
                    case "CDSpec": // CD
                    case "DVDSpec":
                        productImageInfo._irenderable = new RenderableThumbnailImage("GenericCDIcon");
                        break;
                    case "BusinessPrintSpec": // Business Card
                        productImageInfo._irenderable = new RenderableThumbnailImage("DocumentIconLarge");
                        break;
                    case "CDIndexPrintSpec":
                    case "IndexPrintSpec":
                        productImageInfo._irenderable = new RenderableProductImage(int.Parse(_orderid), int.Parse(productImageInfo._productUID), "GenericIndexPrintIcon");
                        break;
                    case "SummaryPrintSpec":
                        productImageInfo._irenderable = new RenderableProductImage(int.Parse(_orderid), int.Parse(productImageInfo._productUID), strfilename);
                        break;
                    default:
                        productImageInfo._irenderable = new RenderableProductImage(int.Parse(_orderid), int.Parse(productImageInfo._productUID), strfilename);
                        break;
                }

                // We don't do anything with the image but the value is expected to be valid by the view
                productImageInfo.Image = new ProductEdits();
            }
            catch(Exception e)
            {
                _log.LogErr("Exception caught trying to load product info for product #" + index
                            + ".  " + e.Message + e.StackTrace);
            }

            _products.Add(productImageInfo);
        }
        /// <summary>
        /// Load in the thumbnail info for the specified input image
        /// </summary>
        /// <param name="index">index of the image</param>
        private void LoadInputImages(int index)
        {
            IRow _BOFrame = _BOFrames[index];
            PreviewProductImage productImageInfo = new PreviewProductImage();
            productImageInfo._accepted = true;
            productImageInfo._selected = false;
            productImageInfo._editable = false;

            // original file name
            productImageInfo._filename = _BOFrame["originalfile"].ToString();
            try
            {
                // Get image rendition collection; which has KPT produced image 
                IRowCollection imagerenditioncollection = (IRowCollection)_BOFrame.GetChild("ImageRenditionCollection");
                IRow[] imagerenditions = imagerenditioncollection.GetRows(true);
                if (imagerenditions.Length != 0 && !(imagerenditions[0]["imagechain"] is string))
                {
                    object chain = imagerenditions[0]["imagechain"];
                    productImageInfo._irenderable = new RenderableFrame(chain);
                }
                else
                {
                    // Get images of the original scan
                    IRowCollection RFCollection = (IRowCollection)_BOFrame.GetChild("ImageCollection");
                    IRow[] RFRows = RFCollection.GetRows(true);
                    productImageInfo._irenderable = new RenderableFileImage(RFRows[0]["ImageFile"].ToString());
                }

                // We don't do anything with the image but the value is expected to be valid by the view
                productImageInfo.Image = new ProductEdits();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to load image info for image #" + index
                            + ".  " + e.Message + e.StackTrace);
            }

            _products.Add(productImageInfo);

        }

        public override bool ShowCancelButton
        {
            get
            {
                return false;
            }
        }

        public override bool EnableSaveButton
        {
            get
            {
                return true;
            }
        }

        public override string SaveButtonText
        {
            get
            {
                return "Common.Done";
            }
        }

        /// <summary>
        /// Get if the order is Net2Retail from WELBEREX via Kiosk Order Interfaceadapter
        /// </summary>
        public override bool IsNet2Retail
        {
            get
            {
                if (_BOOrder == null)
                {
                    return false;
                }
                try
                {
                    _bNet2Retail = (bool)_BOOrder["Net2Retail"];
                }
                catch (Exception)
                {
                    _bNet2Retail = false;
                }
                return _bNet2Retail;
            }
        }


        #endregion



        /// <summary>
        /// Base class override called by the navigator when the form is entered
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();
            _lstSurfaces = null;
            _BOProducts = null;
            _BOOrder = null;
            _BOFrames = null;
            _BOFactory = null; // If navigated from DPSPickupSearch to this page, the order ID may belong to another system
            _BOCustomer = null;
            _orderIdForAssetsImported = -1;
            _products = new List<PreviewProductImage>();

            _showinputimages = Velneto.RetailPlatform.Config.Cfg.GetBool("DPSManageOrders", "ViewInputImagesonOrderDetails", true);

            if (State.Contains("iOrderDetailsOrderID"))
            {
                object setting = State["iOrderDetailsOrderID"];
                _orderid = setting.ToString();
            }
            else
            {
                _log.LogErr("Castrophic error: No order details order ID in the State! ");
                return;
            }

            #region Determine which DPS instance this Order Id belong to 
            // Determine which DPS instance this Order Id belong to
            int iOrderId = int.Parse(_orderid);
            uint iDBSlot;
            string dbSystemName;
            MultiheadHelper.GetSlotInfoFromBoId(iOrderId, out iDBSlot, out dbSystemName);
            _log.LogInfo("EnteringForm: The call to MultiheadHelper.GetSlotInfoFromBoId returned slot = {0} and system name = {1} for order ID = {2}", iDBSlot, dbSystemName, iOrderId);
            // if it belong to current DPS ID - Load the Data else wise - load from Other DPS database
            if (MultiheadHelper.DPSSlot == iDBSlot || iDBSlot == 0)
                _BOFactory = (IBOFactory)new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.DPSSlot));
            else
                _BOFactory = (IBOFactory)new BOFactory(MultiheadHelper.GetDatabaseName(iDBSlot));
            #endregion

        }


        /// <summary>
        /// Formtitle 
        /// </summary>
        public override string FormTitle
        {
            get
            {
                return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormPreview.OrderNumber", OrderID);
            }
        }

        /// <summary>
        /// Event handler for the Save button being clicked.  This is normally overridden by derived classes.
        /// </summary>
        public override void SaveClicked()
        {
            base.SaveClicked();

            if (_orderIdForAssetsImported > 0)
            {
                var secureTransferHelper = new Velneto.RetailPlatform.MultiheadHelper.SecureTransferHelper();
                secureTransferHelper.CleanUpHostSecureTransferFiles(_orderIdForAssetsImported);
                _log.LogInfo("Deleted local order assets that were imported using order ID = {0}", _orderIdForAssetsImported);
                _orderIdForAssetsImported = -1;
            }

            // Note the cancel button speaks for both
            Navigate("previous");
        }


        public override string GetFileName(int index)
        {
            string strFileName = " ";
            try
            {
                if (index < 0 || index >= _products.Count)
                {
                    _log.LogErr("Invalid index in GetFileName(): " + index.ToString());
                    return "";
                }
                if (_showinputimages)
                {
                    strFileName = base.GetFileName(index);
                }
                else
                {
                    strFileName = _products[index]._productName;
                }
            }
            catch (Exception) // Ignore Exception and set to space
            {
                
            }
            return strFileName;
        }
        #region Properties

        /// <summary>
        /// Customer first name
        /// </summary>
        private string FirstName
        {
            get
            {
                if (_BOCustomer == null)
                {
                    return " ";
                }
                try
                {
                    return _BOCustomer["firstname"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Customer last name
        /// </summary>
        private string LastName
        {
            get
            {
                if (_BOCustomer == null)
                {
                    return " ";
                }
                try
                {
                    return _BOCustomer["lastname"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Customer phone number
        /// </summary>
        private string PhoneNum
        {
            get
            {
                if (_BOCustomer == null)
                {
                    return " ";
                }
                try
                {
                    return _BOCustomer["phone1"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Customer email
        /// </summary>
        private string Email
        {
            get
            {
                if (_BOCustomer == null)
                {
                    return " ";
                }
                try
                {
                    return _BOCustomer["email"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Order ID
        /// </summary>
        private string OrderID
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder["ordernumber"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Order source
        /// </summary>
        private string OrderSource
        {
            get
            {
                string strOrderSource = " ";
                if (_BOOrder == null)
                {
                    return strOrderSource;
                }
                try
                {
                    int orderID = int.Parse(_orderid);
                    strOrderSource = Velneto.DPS.AppObjects.OrderInfoHelper.OrderSource(orderID);
                }
                catch (Exception)
                {
                    return strOrderSource;
                }
                return strOrderSource;
            }
        }

        /// <summary>
        /// Finishing Information
        /// </summary>
        private string FinishingInfo
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder[""].ToString();   // Give back the finishing information.   
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Order priority
        /// </summary>
        private string Priority
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    string prior = _BOOrder["prioritylevel"].ToString();
                    Velneto.DPS.AppObjects.PickupOptionsHelper picker = new Velneto.DPS.AppObjects.PickupOptionsHelper();
                    return picker.GetPriorityString(int.Parse(prior));
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Branding string for kiosk skinning
        /// </summary>
        private string BrandingString
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder["NetBrand"].ToString();   // Give back the BrandingString.   
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Consumer's tracking number
        /// </summary>
        private string TrackingNumber
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder["ExternalOrderNumber"].ToString();   // Give back the TrackingNumber.   
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Image count
        /// </summary>
        private string ImageCount
        {
            get
            {
                if (_BOFrames == null)
                {
                    return " ";
                }
                try
                {
                    int count = _BOFrames.Count;
                    return count.ToString();   // Give back the number of images
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Image processing
        /// </summary>
        private string ImageProcessing
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                string strIP = " ";
                try
                {
                    switch ((Velneto.RetailPlatform.BusinessObjects.ImageProcessing)_BOOrder["imageprocessing"])
                    {
                        case RetailPlatform.BusinessObjects.ImageProcessing.Enhanced:
                            strIP = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("KPTEnhanced");
                            break;
                        case RetailPlatform.BusinessObjects.ImageProcessing.On:
                            strIP = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("KPTOn");
                            break;
                        case RetailPlatform.BusinessObjects.ImageProcessing.Off:
                            strIP = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("KPTOff");
                            break;
                        case RetailPlatform.BusinessObjects.ImageProcessing.Pro:
                            strIP = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("KPTPro");
                            break;
                        default:
                            strIP = " ";   // Give back the image processing
                            break;
                    }
                }
                catch (Exception)
                {
                    strIP = " ";
                }

                return strIP;
            }
        }

        /// <summary>
        /// Input source
        /// </summary>
        private string InputSource
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    string strInputSource = _BOOrder["inputsource"].ToString();
                    switch (int.Parse(strInputSource))
                    {
                        case 0:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNone"); // InputSourceNone
                        case 1:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");  // InputSourceFilm
                        case 2:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceDigital"); // InputSourceDigital
                        case 3:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceArchive");  // InputSourceArchive
                        case 4:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNetwork");  // InputSourceNetwork
                        case 5:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBatchScanner");  // InputSourceBatchScanner
                        case 6:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");  // InputSourceFilm35mm
                        case 7:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");  // InputSourceFilm110
                        case 8:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");  // InputSourceFilmX24
                        case 9:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceFilm");  // InputSourceFilmX120
                        case 10:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceInternet");  // InputSourceVelnetoInternet
                        case 11:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceInternet");  // InputSourceDLSInternet
                        case 12:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceGallery"); // InputSourceGallery
                        case 13:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBrilanix"); // InputSourceBrilanix
                        case 14:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceAA"); // InputSourceOMA
                        case 15:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceBB"); // InputSourcePAL
                        case 16:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceCC"); // InputSourceSmugMug
                        case 17:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceDigitalProject"); // InputSourceDigitalProject
                        default:
                            return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMakeover.Source.InputSourceNone");
                    }
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// White border
        /// </summary>
        private string WhiteBorder
        {
            get
            {
                string strWB = " ";
                if (_BOProducts == null)
                {
                    return strWB;
                }
                try
                {
                    strWB = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderSettings.lblOff"); // "Off";  // default to off
                    foreach (IRow one in _BOProducts)
                    {
                        if ((bool)one["hasborder"])
                        {
                            strWB = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderSettings.lblOn"); // "On";
                            break;
                        }
                    }
                    return strWB;
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Print surface
        /// </summary>
        private string PrintSurface
        {
            get
            {
                if (_BOProducts == null)
                {
                    return " ";
                }
                try
                {
                    #region Media surface

                    // Sample code to disply Media Surface
                    if (_lstSurfaces == null || _lstSurfaces.Count == 0)
                    {
                        _lstSurfaces = new List<MediaSurface>();
                        foreach (IRow prodr in _BOProducts)
                        {
                            MediaSurface mediasurface = MediaSurface.Unknown;
                            try
                            {
                                int a = (int)prodr["mediasurface"];
                                mediasurface = (MediaSurface)Enum.Parse(typeof(MediaSurface), a.ToString(), true);
                            }
                            catch (Exception)
                            {
                                continue;  // There MAY be other display types even - just ignore them!
                            }
                            if (!_lstSurfaces.Contains(mediasurface))
                            {
                                _lstSurfaces.Add(mediasurface);
                            }
                        }
                    }
                    string displaysurface = " ";
                    foreach (MediaSurface mediasurface in _lstSurfaces)
                    {

                        string onedisplay = "";
                        switch (mediasurface)  // Just convert to see Media Surface and what the string is supposed to be
                        {
                            case MediaSurface.Glossy:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblGlossyFinish");  // "Glossy Finish";
                                break;
                            case MediaSurface.Satin:
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblSatinFinish");   // "Satin Finish";
                                break;
                            case MediaSurface.Repositionable:
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblRepositionable");   // "Repositionable";
                                break;
                            case MediaSurface.Lustre:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblLustreFinish");  //"Lustre Finish";
                                break;
                            case MediaSurface.Metallic:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblMetallic");   // "Metallic";
                                break;
                            case MediaSurface.CanvasGlossy:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblFauxCanvasFinish");   // "Faux Canvas Finish";
                                break;
                            case MediaSurface.CanvasRoyal: // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblTexturedCanvasFinish");   // "Textured Canvas Finish";
                                break;
                            case MediaSurface.CanvasBattleShip:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblSatinFinish"); // "Satin Finish";
                                break;
                            case MediaSurface.Duratrans:     // Just converted to string
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblCanvasFinish");   // "Canvas";
                                break;
                            case MediaSurface.Unknown:
                                break;
                            default:
                                _log.LogWarn("Unknown media surface - {0}.", mediasurface.ToString());
                                onedisplay = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderDetails.lblGlossyFinish");   // "Glossy Finish";
                                break;
                        }

                        if (displaysurface == " ")
                        {
                            displaysurface = onedisplay;
                        }
                        else
                        {
                            displaysurface = displaysurface + ", " + onedisplay;
                        }
                    }

                    return displaysurface;
                    #endregion
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Clear caption
        /// </summary>
        private string ClearCaption
        {
            get
            {
                string strCC = " ";
                if (_BOOrder == null)
                {
                    return strCC;
                }
                try
                {
                    int flags = (int)_BOOrder["flags"];
                    if ((flags & 1) != 0)	// Flag is 1 if printed
                    {	// 1, which means on
                        strCC = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderSettings.lblOn");  // "On";
                    }
                    else
                    {   // 0, which means off
                        strCC = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormOrderSettings.lblOff"); // "Off";
                    }

                    return strCC;
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }


        /// <summary>
        /// Pickup time
        /// </summary>
        private string PickupTime
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    DateTime pickup = (DateTime)_BOOrder["time1"];
                    if (pickup < new DateTime(2000, 01, 01))
                    {
                        return "";
                    }
                    return _BOOrder["time1"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        public override bool IsOrderComplete
        {
            get
            {
                if (_BOOrder == null)
                {
                    return false;
                }

                try
                {
                    int status = (int)_BOOrder["status"];

                    _bOrderComplete = 4 == status;
                }
                catch (Exception)
                {
                    _bOrderComplete = false;
                }

                return _bOrderComplete;
            }
        }


        /// <summary>
        /// Estimated time
        /// </summary>
        private string EstimatedTime
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder["time2"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }

        /// <summary>
        /// Completion time
        /// </summary>
        private string CompletionTime
        {
            get
            {
                if (_BOOrder == null)
                {
                    return " ";
                }
                try
                {
                    return _BOOrder["completiontime"].ToString();
                }
                catch (Exception)
                {
                    return " ";
                }
            }
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Determines the order assets path to the customer folder
        /// for an order ID given the ID as a parameter.
        /// The assets path string must be built on demand because
        /// it is specific per order and order IDs are different per slot!
        /// </summary>
        /// <param name="nOrderID">The order ID to determine the order folder path for.</param>
        /// <returns></returns>
        private string CustomerAssetsOrderPathBuilder(int nOrderID)
        {
            string dbSystemName;
            uint dbSlot;
            var multiHelper = new MultiheadHelper();
            multiHelper.SlotInfoFromBoId(nOrderID, out dbSlot, out dbSystemName);

            // For some reason, GetAssetsVolumePathForBO doesn't work on this system so
            // let's attempt to do it the DPS way...
            var orderPath = new System.Text.StringBuilder();
            orderPath.Append(RetailPlatform.Config.PathAccessor.Qualify("{customer-assets-root}"));
            orderPath.Append(@"\Order_");
            orderPath.Append(nOrderID.ToString());

            return orderPath.ToString();
        }

        /// <summary>
        /// For multi-head systems, assures the existence of
        /// local order assets for the current DPS slot
        /// by importing the assets, if neccessary.
        /// For stand-alone systems, nothing ever has to be imported,
        /// since the local order assets already exist in the proper location on this system.
        /// </summary>
        private void ImportOrderAssetsIfRequired()
        {
            try
            {
                #region Perform logic to determine order ID for assets
                // NOTE: Orders are cloned across the submitting host system and target retailer system.
                // The value of the order origin can be either that this is an original customer submitted order
                // or that the order is a copy of an original cusomter submitted order made for a retailer's local DPS1 system.
                // In both cases, there is a possibility of the order being the result of a print edit and 
                // therefore having been "made over".  If the order was made over, then order assets, and possibly 
                // other customer secure transfer files, might exist under another order ID.  This order ID might not
                // be the same as the current order ID we are attempting to acquire assets for.

                // The logic of the code block below is to do the following:

                // 1) Check to see if the order was created on this DPS system.
                // 2) If the order was not created on this DPS system, begin audit for the order ID of the original (non-modified) order
                //    that needs to have its assets imported.  This process is complicated and involved.
                //    This first requires obtaining the order ID of the REAL ORIGINAL order.   This is not as simple as it might seem
                //    because the retailer may have made multiple edits the the print, resulting in multiple generations
                //    of orders.  This means, in the most complex scenario, that an order ID A having been submitted from the customer kiosk, 
                //    might have had version IDs B, and C created as a result of edits by the retailer.  This means that the 
                //    real original order ID is A, not B or C when looking for secure transfer files.
                //    To get the real order ID, must trace backwards using the field 'OriginalOrderID' of each order object,
                //    required to be populated by the retailer when making each order edit.
                //    If the field is not populated, then normally it is assumed that the current order ID is the same as the real ID.
                // 3) Create the full file path of the order assets location and check to see
                //    if the assets have already been created before.
                // 4) If the assets need to be created, use the secure transfer helper
                //    to import the assets under the order ID of the originating customer order.
                #endregion

                int orderId = int.Parse(_orderid);
                uint orderDBSlot;
                string orderCreateSystemName;
                MultiheadHelper.GetSlotInfoFromBoId(orderId, out orderDBSlot, out orderCreateSystemName);
                _log.LogInfo("ImportOrderAssetsIfRequired: The call to MultiheadHelper.GetSlotInfoFromBoId returned slot = {0} and system name = {1} for order ID = {2}", orderDBSlot, orderCreateSystemName, orderId);
                if (MultiheadHelper.DPSSlot != orderDBSlot)
                {
                    _log.LogInfo("Order ID = {0} was not created on this APEX system, begin audit for the order ID with encrypted order assets", orderId);

                    int orderIdForAssets = -1;
                    int orderIdForCurrentOrder = orderId;
                    while (orderIdForAssets < 0)
                    {
                        IRow currentOrder = (IRow)_BOFactory.GetBO("order", orderIdForCurrentOrder, false);
                        if (currentOrder != null)
                        {
                            int originalOrderID = 0;
                            try
                            {
                                originalOrderID = (int)currentOrder["originalorderid"];
                            }
                            catch (Exception)
                            {
                                originalOrderID = 0;
                            }

                            if (originalOrderID > 0)
                            {
                                int temp = orderIdForCurrentOrder;
                                orderIdForCurrentOrder = originalOrderID;
                                _log.LogInfo("Order with ID = {0} appears to be a makeover order, using its original order ID = {1} to continue to search for the original order with encrypted assets", temp, orderIdForCurrentOrder);
                            }
                            else
                            {
                                orderIdForAssets = orderIdForCurrentOrder;
                                _log.LogInfo("Order with ID = {0} appears to be the original order with encrypted assets", orderIdForAssets);
                            }
                        }
                        else
                        {
                            _log.LogWarn("No row with order data was returned for order ID = {0}, using the order ID = {1}", orderIdForCurrentOrder, orderId);
                            orderIdForAssets = orderId;
                        }
                    }

                    _log.LogInfo("Checking to see if order assets that need to be imported exist for order ID = {0}", orderIdForAssets);
                    Velneto.RetailPlatform.MultiheadHelper.ISecureTransferHostHelper secureTransferHelper = new Velneto.RetailPlatform.MultiheadHelper.SecureTransferHelper();
                    if (secureTransferHelper.IsSecureTranferEnabledOnHost(orderIdForAssets))
                    {
                        string orderAssetsFolder = CustomerAssetsOrderPathBuilder(orderIdForAssets);
                        _log.LogInfo("Check for local order assets for order ID = {0} at path = {1}", orderIdForAssets, orderAssetsFolder);
                        if (!Directory.Exists(orderAssetsFolder))
                        {
                            secureTransferHelper.ImportSecureTransferFiles(orderIdForAssets);
                            _orderIdForAssetsImported = orderIdForAssets;
                            _log.LogInfo("Local order assets were imported for order ID = {0}", orderIdForAssets);
                        }
                    }
                    else
                    {
                        _log.LogInfo("No order assets are available to be imported for order ID = {0}", orderIdForAssets);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to import assets for order ID = {0}, exception = {1}", _orderid, e);
                _orderIdForAssetsImported = -1;
            }
        }



        #endregion

        #region Private classes
        /// <summary>
        /// Class to hold finishing instructions for a product
        /// </summary>
        private class FinishInsList
        {
            public string productid;
            public IRow[] inslist;

            public FinishInsList()
            {
            }
        }
        #endregion
    }
}
