using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Pricing;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Input;
using Velneto.DPS.Preview2;

namespace Velneto.DPS.Preview2
{
    public class FormPreviewBase2Controller : FormDPSBaseController, FormPreviewBase2.IPreviewBase2
    {
        ///<summary>
        /// The value that indicates no cell selection.
        ///</summary>
        public const int INDETERMINATE_VALUE = -9999;
        ///<summary>
        /// This value except for when it is -9999 indicates which cell is currently selected. The value -9999 indicates no cell selection.
        ///</summary>
        protected int _currentlyselectedcell = INDETERMINATE_VALUE;
        ///<summary>
        /// A private logger instance
        ///</summary>
        private LoggingHelper _log;
        ///<summary>
        /// The associated pricing calculator
        ///</summary>
        protected PricingCalculator _pricingcalc;
        ///<summary>
        /// a flag to show prices or not
        ///</summary>
        protected bool _bShowPrices;
        ///<summary>
        /// a flag to indicated if the this is viewing executed on the net2retail
        ///</summary>
        protected bool _bNet2Retail;
        ///<summary>
        /// The associated order id
        ///</summary>
        protected string _orderid = "";
        ///<summary>
        /// A flag to indicate if the order has been completed (placed)
        ///</summary>
        protected bool _bOrderComplete;
        ///<summary>
        /// A value that indicates which type of view it is. (eg TNView.TNView20, TNView.TNView24, or TNView.TNView6)
        ///</summary>
        protected FormPreviewBase2.TNView _view;
        ///<summary>
        /// Products to view on this cell of the window
        ///</summary>
        protected List<PreviewProductImage> _products;
        ///<summary>
        /// List of the above product images one level up - used in viewing top-level products for pany order with pany in it
        ///</summary>
        protected List<PreviewProductImage> _toplevelproducts;
        ///<summary>
        /// List of the above product images two levels up - used in viewing subspec products with stickers in it
        ///</summary>
        protected List<PreviewProductImage> _explodedonceproducts;
        ///<summary>
        /// List of order summary entries
        ///</summary>
        protected List<FormPreviewBase2.OrderSummaryEntry> _orderSum;
        ///<summary>
        /// a flag to indicate that the order has been dirtied.
        ///</summary>
        protected bool _orderdirty;
        ///<summary>
        /// a flag to indicate that the order has been locked, presumably for editing after submit soon after submit.
        ///</summary>
        protected bool _orderlocked;
        ///<summary>
        /// a flag to take ensure that they lock check is done even when not needed.
        ///</summary>
        protected bool _orderlockchecked;
        ///<summary>
        /// When true, this will skip the refresh of the pricing calculator.  This is specifically for PriceOrder call
        /// where we unnecessarily call refresh when we already have a refreshed pricing calculator.
        ///</summary>
        public bool _skipPricingRefresh=false;
        ///<summary>
        /// The integer value to which store the number of images on a row
        ///</summary>
        int _numImagesPerRowControl = 5;

        /// <summary>
        /// FormPreviewBase2Controller constructor to create an instance of Velneto.DPS.Preview2. FormPreviewBase2Controller class.
        /// </summary>
        /// <param name="navigator">The instance of the navigator class.</param>
        public FormPreviewBase2Controller(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
        {

            _log = new LoggingHelper("FormPreviewBase2Controller");
            _orderSum = new List<FormPreviewBase2.OrderSummaryEntry>();

        }
        ///<summary>
        /// Returns the file name for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetFileName(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetFileName(): " + index);
                return "";
            }

            return _products[index]._filename;
        }

        ///<summary>
        /// Returns the product name for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetProductName(int index)
        {
            return " ";
        }

        ///<summary>
        /// Returns the product name without the quantity for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetProductNameWithoutQty(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetProductNameWithoutQty(): " + index);
                return "";
            }

            return _products[index]._productName;
        }


        public virtual string GetProductNameWithPageNum(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetProductNameWithoutQty(): " + index);
                return "";
            }

            return MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(_products[index]._productName)) + " " + MediaSupport.Instance.GetTextString("FormPreview.ProductPage") + " " + _products[index]._pagenumber;
        }

        ///<summary>
        /// Returns the red edit value for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetR(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetR(): " + index);
                return "";
            }

            return _products[index].RedEdit.ToString();
        }

        ///<summary>
        /// Returns the green edit value for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetG(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetG(): " + index);
                return "";
            }

            return _products[index].GreenEdit.ToString();
        }

        ///<summary>
        /// Returns the blue edit value for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetB(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetB(): " + index);
                return "";
            }

            return _products[index].BlueEdit.ToString();
        }

        ///<summary>
        /// Returns the brightness edit value for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetBright(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetBright(): " + index);
                return "";
            }

            return _products[index].BrightEdit.ToString();
        }

        ///<summary>
        /// Returns the contrast edit value for the given index. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual string GetCon(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetCon(): " + index);
                return "";
            }

            return _products[index].ConEdit.ToString();
        }

        ///<summary>
        /// Returns the true if the given index is accepted for the order.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual bool GetAccepted(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetAccepted(): " + index);
                return false;
            }

            return _products[index]._accepted;
        }

        ///<summary>
        /// Returns the true if the given index is selected for the purpose of being edited. This functions can be overridden
        /// in case a different behavior is desired
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual bool GetSelected(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetImageSelected(): " + index);
                return false;
            }

            return _products[index]._selected;
        }

        ///<summary>
        /// Returns true if the full image should be printed for the given index.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual bool GetPrintFullImage(int index)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in GetPrintFullImage(): " + index);
                return false;
            }

            return _products[index].PrintFullImage;
        }

        ///<summary>
        /// This meethod initiates selection of an image. The selection of and image depends on the state
        /// of shift and control key. This function can be overridden if a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        ///<param name="shifted">true is shift key is depressed</param>
        ///<param name="controlled">true is control key is depressed</param>
        public virtual void ImageSelected(int index, bool shifted, bool controled)
        {
            if (index < 0 || index >= _products.Count)
            {
                _log.LogErr("Invalid index in ImageSelected(): " + index);
                return;
            }

            if (!shifted && !controled)
            {
                for (int i2 = 0; i2 < _products.Count; i2++)
                    _products[i2]._selected = false;
                _products[index]._selected = true;
            }
            else if (controled)
            {
                _products[index]._selected = !_products[index]._selected;
            }
            else
            {
                int start = _currentlyselectedcell;
                if (start < 0 || start >= _products.Count)
                    start = index;
                int end = index;
                if (start > end)
                {
                    start = index;
                    end = _currentlyselectedcell;
                }
                for (int i2 = start; i2 <= end; i2++)
                    _products[i2]._selected = true;
            }

            _currentlyselectedcell = index;
        }

        public void DeselectAll()
        {
            if (_products == null)
            {
                return;
            }
            for (int i2 = 0; i2 < _products.Count; i2++)
                _products[i2]._selected = false;
        }


        /// <summary>
        /// Returns the true if the given index is selectable for the purpose of being edited. This functions can be overridden
        /// in case a different behavior is desired
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual bool GetSelectable(int index)
        {
            return false;
        }

        ///<summary>
        /// Returns true if the given index should enable CMY DK colors. This function can be overridden
        /// in case a different behavior is desired.
        ///</summary>
        ///<param name="index">The index of product</param>
        public virtual bool EnableCMYDK(int index)
        {
            if (View == FormPreviewBase2.TNView.TNView20 || View == FormPreviewBase2.TNView.TNView24)
                return false;
            else if (View == FormPreviewBase2.TNView.TNViewRow)
                return false;

            return true;
        }

        ///<summary>The form title. This function can be overridden if a different behavior is desired.</summary>
        public virtual string FormTitle
        {
            get
            {
                return " ";
            }
        }

       
        ///<summary>
        /// Returns true is the save button should be enabled. This function can be overridden if a different behavior is desired.
        ///</summary>
        public virtual bool EnableSaveButton
        {
            get
            {
                return true;
            }
        }

        ///<summary>
        /// Returns true is the cancel button should be shown. This function can be overridden if a different behavior is desired.
        ///</summary>
        public virtual bool ShowCancelButton
        {
            get
            {
                return true;
            }
        }

        ///<summary>
        /// Text for the save button - it is a key to a resource string service. This function can be overridden if a different behavior is desired.
        ///</summary>
        public virtual string SaveButtonText
        {
            get
            {
                return "CommonForm.Button.Save";
            }
        }

        ///<summary>
        /// Text for the cancel button - it is a key to a resource string service. This function can be overridden if a different behavior is desired.
        ///</summary>
        public virtual string CancelButtonText
        {
            get
            {
                return "Common.Cancel";
            }
        }

        /// <summary>
        /// Text for the save button graphic - it is a key to a resource image service.
        /// </summary>
        public virtual string SaveButtonGraphic
        {
            get
            {
                return "CommonAdminForm.btnSave";
            }
        }

        /// <summary>
        /// Text for the cancel button graphic - it is a key to a resource image service.
        /// </summary>
        public virtual string CancelButtonGraphic
        {
            get
            {
                return "CommonAdminForm.btnCancel";
            }
        }

        ///<summary>
        /// This method is called when the save button is clicked. This functions can be overridden
        /// in case a different behavior is desired.
        ///</summary>
        public virtual void SaveClicked()
        {
            LeavingForm();
        }


        ///<summary>
        /// This method is called when the cancel button is clicked. This functions can be overridden
        /// in case a different behavior is desired.
        ///</summary>
        public virtual void CancelClicked()
        {
            LeavingForm();
        }

        ///<summary>
        /// This method is called when form is physically closing
        ///</summary>
        protected virtual void LeavingForm()
        {
            _toplevelproducts = null;
            _explodedonceproducts = null;
            _products = null;
        }

        ///<summary>
        /// This method is called when the order should be marked dirty.
        ///</summary>
        protected virtual void SetOrderDirty()
        {
            _orderdirty = true;
        }

        ///<summary>
        /// This method is called to check if the order is locked.  If so, bypass saving the result because
        /// the form is followed by "EditOrder" which will use the live database values to bring up the form
        /// on the intended product. Also, saving the results of the persing this session will fail because the 
        /// order's state will of lock will have changed since the form was started.
        ///</summary>
        protected virtual bool CheckIfOrderLocked()
        {
            if (_orderlockchecked)
            {
                return _orderlocked;
            }

            _orderlocked = false;
            _orderlockchecked = true;

            return _orderlocked;
        }

        /// <summary>
        /// This method calculates the number of images on a given page. Note that the pagenum index starts
        /// at 0 and the ends the index is one less than NumPages.
        ///</summary>
        public virtual int NumImagesonThisPage(int pagenum)
        {
            int numimagesperpage = 0;

            switch (View)
            {
                case FormPreviewBase2.TNView.TNView24:
                    numimagesperpage = 24;
                    break;

                case FormPreviewBase2.TNView.TNView20:
                    numimagesperpage = 20;
                    break;

                case FormPreviewBase2.TNView.TNView6:
                    numimagesperpage = 6;
                    break;

                case FormPreviewBase2.TNView.TNViewRow:
                    numimagesperpage = NumImagesPerRowControl;
                    break;


                default:
                    numimagesperpage = 1;
                    break;
            }

            int curNumImages = pagenum * numimagesperpage;
            int numimagesremaining = _products.Count - curNumImages;
            if (numimagesremaining > numimagesperpage)
                return numimagesperpage;
            else
                return numimagesremaining;
        }

        /// <summary>
        /// This property returns the total number of images
        ///</summary>
        ///
        public virtual int TotalNumImages
        {
            get
            {
                if (_products == null)
                {
                    return 0;
                }

                return _products.Count;
            }
        }

        /// <summary>
        /// This method returns the crop region of the given cropable product
        ///</summary>
        public virtual DoubleRect GetCropROI(int index)
        {
            DoubleRect r = new DoubleRect(0, 0, 1, 1);

            try
            {
                if (_products != null && index >= 0 && index < _products.Count && _products[index]._cropable == true)
                {
                    if (_products[index].Image != null) //it has a Region of Interest already
                    {
                        Roi roi = _products[index].Image.RegionOfInterest;
                        r = new DoubleRect(roi.XLoc, roi.YLoc, roi.Width, roi.Height);
                    }
                    else
                    {
                        r = new DoubleRect(0, 0, _products[index].Edits.Width, _products[index].Edits.Height);
                    }
                }
            }
            catch (Exception)
            {
            }
            return r;
        }

        /// <summary>
        /// This property returns the IRenderable from the PreviewProductImage Class
        ///</summary>
        public virtual IRenderable GetIRenderable(int index)
        {
            IRenderable renderable = null;
            try
            {
                if (_products != null && index >= 0 && index < _products.Count)
                {
                    renderable = _products[index]._irenderable;
                }
            }
            catch (Exception)
            {
            }

            return renderable;
        }

        /// <summary>
        /// This property specifies whether or not the Crop ROI should be used
        ///</summary>
        public virtual bool UseCropROI
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This method specifies whether or not the error icon is displayed.
        ///</summary>
        public virtual bool ShowErrorIcon(int index)
        {
            bool bShowIcon = false;
            try
            {
                if (_products != null && index >= 0 && index < _products.Count)
                {
                    bShowIcon = _products[index]._productPassportInError;
                }
            }
            catch (Exception)
            {
            }

            return bShowIcon;
        }

        /// <summary>
        /// This property specifies whether or not the product specification button is displayed.
        ///</summary>
        public virtual bool ShowExplosionButton(int index)
        {
            bool bShowButton = false;
            try
            {
                if (_products != null && index >= 0 && index < _products.Count)
                {
                    bShowButton = _products[index]._explosive;
                }
            }
            catch (Exception)
            {
            }

            return bShowButton;
        }

        /// <summary>
        /// This property gets the view
        ///</summary>
        public virtual FormPreviewBase2.TNView View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        /// <summary>
        /// This method expands the product specification at the first level
        ///</summary>
        public bool ExplodeFirstLevel(int index)
        {
            if (ShowExplosionButton(index) == false || _toplevelproducts != null)
            {
                return false;
            }

            try
            {
                _toplevelproducts = _products;
                _products = _products[index]._subspecs;
            }
            catch (Exception)
            {
            }

            return true;
        }

        /// <summary>
        /// This method expands the product specification at the second level
        ///</summary>
        public bool ExplodeSecondLevel(int index)
        {
            if (ShowExplosionButton(index) == false || _explodedonceproducts != null)
            {
                return false;
            }

            try
            {
                _explodedonceproducts = _products;
                _products = _products[index]._subspecs;
            }
            catch (Exception)
            {
            }

            return true;
        }

        ///<summary>
        /// This method imposes the product specification at the first level
        ///</summary>
        public void ImplodeFirstLevel()
        {
            _products = _toplevelproducts;
            _toplevelproducts = null;
        }

        ///<summary>
        /// This method imposes the product specification at the second level
        ///</summary>
        public void ImplodeSecondLevel()
        {
            _products = _explodedonceproducts;
            _explodedonceproducts = null;
        }


        ///<summary>
        /// A property to set the integer that stores the nuymber of images on a row
        ///</summary>
        public int NumImagesPerRowControl
        {
            //property for num images per row..
            //internally when required on the view the RowView,  will get the information from the _view and
            //set this property
            get
            {
                return _numImagesPerRowControl;
            }
            set
            {
                _numImagesPerRowControl = value;
            }
        }

        /// <summary>
        /// This method determines whether or not to show the order summary
        ///</summary>
        public virtual bool ShowOrderSummary
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This method determines whether or not to show prices
        ///</summary>
        public virtual bool ShowPrices
        {
            get
            {
                return _bShowPrices;
            }
        }

        /// <summary>
        /// This method determines whether or not it's being hosted on net2retaiol
        ///</summary>
        public virtual bool IsNet2Retail
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This method determines whether or not the order is complete
        ///</summary>
        public virtual bool IsOrderComplete
        {
            get
            {
                return _bOrderComplete;
            }
        }

        ///<summary>
        /// This methods sets the pricing caclulator according to if it's running on net2retail or not.
        ///</summary>
        ///<param name="bNet2Retail">if true it's on net2retail</param>
        public virtual void SetupPricing(bool bNet2Retail)
        {
            try
            {
                try
                {
                    DatabaseOrderAccessor oa = new DatabaseOrderAccessor();
                    if (IsOrderComplete)    // Is an order
                    {
                        oa.InitFromOrder(Convert.ToInt32(_orderid), eProductStage.PlacedOrder);
                    }
                    else    // Is a session
                    {
                        oa.InitFromOrder(Convert.ToInt32(_orderid), eProductStage.ShoppingCart);
                    }

                    _pricingcalc.InitFromOrder(oa);
                    _bShowPrices = bNet2Retail ? oa.OrderIsPriced : PricingHelper.PricingEnabled;
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception occurred while initializing the pricing calculator. {0}", e.ToString());
                    _bShowPrices = false;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while setting up pricing. {0}", e.ToString());
            }
        }



        ///<summary>
        /// This method the order summary list
        ///</summary>
        public virtual List<FormPreviewBase2.OrderSummaryEntry> OrderSummary
        {
            get
            {
                List<FormPreviewBase2.OrderSummaryEntry> orderSum = new List<FormPreviewBase2.OrderSummaryEntry>();
                IBOFactory boFactory = new BOFactory();

                try
                {

                    if (_orderSum.Count > 0)
                        return _orderSum;

                    string sItemId = "";
                    string sName = "";
                    string sGroup = "";
                    int iNumItems = 0;
                    decimal soleAmount = 0;
                    decimal bandAmount = 0;
                    decimal totalAmount = 0;
                    object content = null;

                    //  Prepare pricing calculator for displaying
                    long productspricingtotal = _pricingcalc.GetNumLineItems(eLineType.ProductLine);
                    for (int productprice = 0; productprice < productspricingtotal; productprice++)
                    {
                        _pricingcalc.GetLineItem(eLineType.ProductLine, productprice, out sItemId, out sName, out sGroup,
                                                 out iNumItems, out soleAmount, out bandAmount, out totalAmount, out content);
                        orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sName, iNumItems, totalAmount, sItemId));

                        if (content != null && ProductSetupHelper.Instance.IsDuplexGreetingCardProduct(sItemId, boFactory) == false
                            && ProductSetupHelper.Instance.IsArtsyCubeProduct(sItemId, boFactory) == false)
                        {
                            IBundlePricingInfo bundlePricingInfo = (IBundlePricingInfo)content;
                            int numBundleParts = bundlePricingInfo.NumBundleParts;
                            string bundlePartsItemID = "";
                            string bundlePartsName = "";
                            int bundlePartsQty = 0;
                            int bundlePartsCount = 0;
                            for (int i = 0; i < numBundleParts; i++)
                            {
                                bundlePricingInfo.GetBundlePartLineItem(i
                                    , out bundlePartsItemID
                                    , out bundlePartsName
                                    , out bundlePartsQty
                                    , out bundlePartsCount);

                                bool bundlePartAlreadyIn = false;
                                foreach (FormPreviewBase2.OrderSummaryEntry orderEntry in orderSum)
                                {
                                    if (orderEntry._prodID == bundlePartsItemID)
                                    {
                                        bundlePartAlreadyIn = true;
                                        break;
                                    }
                                }

                                if (!bundlePartAlreadyIn)
                                {
                                    orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(bundlePartsName, bundlePartsQty, (decimal)0.0, bundlePartsItemID));
                                    Trace.WriteLine("Bundle part ---- Bundle Name:" + bundlePartsName
                                        + "  sName:" + bundlePartsItemID
                                        + "  Quantity:" + bundlePartsQty);
                                }
                            }
                        }

                        Trace.WriteLine("Product line ---- sItemId:" + sItemId
                            + "  sName:" + sName
                            + "  Quantity:" + iNumItems
                            + "  Amount:" + totalAmount
                            + "  Sole Price:" + soleAmount
                            + "  Band Price:" + bandAmount);
                    }


                    //  Charge pricing calculator for displaying
                    productspricingtotal = _pricingcalc.GetNumLineItems(eLineType.ChargeLine);
                    for (int productprice = 0; productprice < productspricingtotal; productprice++)
                    {
                        _pricingcalc.GetLineItem(eLineType.ChargeLine, productprice, out sItemId, out sName, out sGroup,
                                                         out iNumItems, out soleAmount, out bandAmount, out totalAmount);
                        orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sName, iNumItems, totalAmount));

                        Trace.WriteLine("Charge line ---- sItemId:" + sItemId
                            + "  sName:" + sName
                            + "  Quantity:" + iNumItems
                            + "  Amount:" + totalAmount
                            + "  Sole Price:" + soleAmount
                            + "  Band Price:" + bandAmount);
                    }

                    //  only if type is Net2Retail and Pricing flag is ON, we will calculate other items price
                    if (_bNet2Retail && _bShowPrices)
                    {
                        //  Order Promotion Line Items for pricing calculator
                        productspricingtotal = _pricingcalc.GetNumLineItems(eLineType.OrderPromotionLine);
                        for (int productprice = 0; productprice < productspricingtotal; productprice++)
                        {
                            _pricingcalc.GetLineItem(eLineType.OrderPromotionLine, productprice, out sItemId, out sName, out sGroup,
                                                             out iNumItems, out soleAmount, out bandAmount, out totalAmount);
                            orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sName, iNumItems, totalAmount));
                            Trace.WriteLine("Order Promotion ---- sItemId:" + sItemId
                                + "  sName:" + sName
                                + "  Quantity:" + iNumItems
                                + "  Amount:" + totalAmount
                                + "  Sole Price:" + soleAmount
                                + "  Band Price:" + bandAmount);
                        }

                        long itempricingtotal = _pricingcalc.GetNumLineItems(eLineType.ItemLine);

                        //  Line Item Tax for pricing calculator
                        decimal netAmount = 0;
                        _pricingcalc.GetLineItem(eLineType.NetAmountLine, 0, out sItemId, out sName, out sGroup,
                                                 out iNumItems, out soleAmount, out bandAmount, out netAmount);

                        decimal afterAmount = 0;
                        _pricingcalc.GetLineItem(eLineType.AfterLine, 0, out sItemId, out sName, out sGroup,
                                                out iNumItems, out soleAmount, out bandAmount, out afterAmount);

                        if (afterAmount > 0)
                        {
                            if (itempricingtotal > 0 || afterAmount != netAmount)
                            {
                                string sNet = MediaSupport.Instance.GetTextString(sItemId);
                                orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sNet, iNumItems, afterAmount));
                                Trace.WriteLine("Net Amount ---- sItemId:" + sItemId
                                    + "  sName:" + sName
                                    + "  Quantity:" + iNumItems
                                    + "  Amount:" + totalAmount
                                    + "  Sole Price:" + soleAmount
                                    + "  Band Price:" + bandAmount
                                    + "  Display Name:" + sNet);
                            }
                        }
                        for (int productprice = 0; productprice < itempricingtotal; productprice++)
                        {
                            _pricingcalc.GetLineItem(eLineType.ItemLine, productprice, out sItemId, out sName, out sGroup,
                                                     out iNumItems, out soleAmount, out bandAmount, out totalAmount);
                            orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sName, soleAmount, totalAmount));

                            Trace.WriteLine("Line item tax ---- sItemId:" + sItemId
                                + "  sName:" + sName
                                + "  Quantity:" + iNumItems
                                + "  Amount:" + totalAmount
                                + "  Sole Price:" + soleAmount
                                + "  Band Price:" + bandAmount);
                        }

                        //  Line Item Total Tax for pricing calculator
                        if (itempricingtotal > 1)
                        {
                            _pricingcalc.GetLineItem(eLineType.TaxLine, 0, out sItemId, out sName, out sGroup,
                                                     out iNumItems, out soleAmount, out bandAmount, out totalAmount);

                            if (totalAmount > 0)
                            {
                                string sTax1Phrase = MediaSupport.Instance.GetTextString(sItemId);
                                orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sTax1Phrase, iNumItems, totalAmount));

                                Trace.WriteLine("Line item total tax ---- sItemId:" + sItemId
                                    + "  sName:" + sName
                                    + "  Quantity:" + iNumItems
                                    + "  Amount:" + totalAmount
                                    + "  Sole Price:" + soleAmount
                                    + "  Band Price:" + bandAmount
                                    + "  Display Name:" + sTax1Phrase);
                            }
                        }

                        //  Net Amount for pricing calculator
                        _pricingcalc.GetLineItem(eLineType.NetAmountLine, 0, out sItemId, out sName, out sGroup,
                                                 out iNumItems, out soleAmount, out bandAmount, out totalAmount);

                        if (totalAmount > 0)
                        {
                            string sNet = MediaSupport.Instance.GetTextString(sItemId);
                            orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sNet, iNumItems, totalAmount));
                            Trace.WriteLine("Net amount ---- sItemId:" + sItemId
                                + "  sName:" + sName
                                + "  Quantity:" + iNumItems
                                + "  Amount:" + totalAmount
                                + "  Sole Price:" + soleAmount
                                + "  Band Price:" + bandAmount
                                + "  Display Name:" + sNet);
                        }

                        //  Message for pricing calculator
                        string[] messages = _pricingcalc.InvoiceComments;
                        if (messages != null)
                        {
                            foreach (string sMessage in messages)
                            {
                                string sMsg = MediaSupport.Instance.GetTextString(sMessage);
                                orderSum.Add(new FormPreviewBase2.OrderSummaryEntry(sMsg));

                                Trace.WriteLine("Message:" + sMessage + " Display:" + sMsg);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception caught trying to get order summary: " + _orderid + e.ToString());
                    orderSum.Clear();
                }
                return orderSum;
            }

        }

        ///<summary>
        /// This method is called when the transition to this form is started.
        ///</summary>
        public virtual void EnteringForm()
        {
            _orderdirty = false;
            _orderlocked = false;
            _orderlockchecked = false;

            try
            {
                bool wasInitialized = _pricingcalc != null;

                if (!wasInitialized)
                {
                    CreatePricingCalculator();
                }
                else if (!_skipPricingRefresh)
                {
                    _pricingcalc.RefreshSmartly();
                }
                    
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while trying to initialize the form. {0}", e.ToString());
            }

        }
        private void CreatePricingCalculator()
        {
            if (_pricingcalc != null)
            {
                return;
            }

            _pricingcalc = new PricingCalculator();
            _pricingcalc.CurrencyMode = eCurrencyMode.Unit;
            _pricingcalc.DecimalPlaces = PricingHelper.CurrencyDecimalPlaces;
            _pricingcalc.DoNotTaxWhenCurrencyModeIsUnits = true;
            _pricingcalc.PricesIncludeTax = false;
            _pricingcalc.TaxEverything = true;
            _pricingcalc.CalcDetailedLineItems = true;

            _pricingcalc.Refresh();

        }


        ///<summary>
        /// This event is fired to indicate that the edits in the specified cell has changed. This event must be
        /// handled to invalidate the thumbnail.
        /// </summary>
        public event ThumbnailFlushNeededHandler ThumbnailFlushNeeded;

        ///<summary>
        /// Raises the ThumbnailFlushNeeded event for the cell (index) to invalidate.
        ///</summary>
        protected virtual void OnThumbnailFlushNeeded(int cellnum)
        {
            ThumbnailFlushNeededHandler handler = this.ThumbnailFlushNeeded;
            if (handler != null)
            {
                handler(cellnum);
            }
        }

        ///<summary>
        /// An enumerated type to identify the correct filter.
        ///</summary>
        protected enum FilterNames
        {
            Red,
            Green,
            Blue,
            Brightness,
            Contrast,
            RotateLeft,
            Sepia,
            BandW,
            BGWhitener,
            RefreshThumb,
        }

        ///<summary>
        /// This method refreshes the image thumbnails to reflect the last UI edit operation.
        ///</summary>
        ///<param name="increased">A value reflecting the logical direction of the contol movement.</param>
        ///<param name="filter">A filter identifying the logical tracking object. i.e. red, green blue or brightness...</param>
        protected virtual void EditImages(bool increased, FormPreviewBase2Controller.FilterNames filter)
        {
            if (_products == null)
            {
                return;
            }

            try
            {
                ArrayList imageseditsprocessed = new ArrayList(); //image edits processed list to avoid redundant dealing with the same data

                //we have to pre-process m_products for the sake of multi-up in
                //preview3 perform image edit on whole image as much as we can.
                for (int pind = 0; pind < _products.Count; pind++)
                {
                    if (_products[pind].Edits != null && _products[pind].Edits.Source != null
                        && _products[pind]._selected == true
                        && _products[pind]._editable == true
                        && imageseditsprocessed.Contains(_products[pind].Edits.Source) == false)
                    {
                        imageseditsprocessed.Add(_products[pind].Edits.Source);
                    }
                }

                foreach (object o in imageseditsprocessed)
                {
                    ArrayList bosprocessed = new ArrayList();
                    for (int pind = 0; pind < _products.Count; pind++)
                    {
                        if (_products[pind].Edits != null
                            && _products[pind].Edits.Source != null
                            && _products[pind].Edits.BO != null
                            && _products[pind].Edits.BO.Id != null
                            && _products[pind].Edits.Source == o
                            )
                        {
                            switch (filter)
                            {
                                case FilterNames.RotateLeft:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            _products[pind].RotateImage(increased);
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                        _products[pind].RotateCropROI(increased);
                                    }
                                    break;
                                case FilterNames.Red:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            int val = _products[pind].RedEdit;
                                            if (increased)
                                            {
                                                if (_products[pind]._maxR > val)
                                                    _products[pind].RedEdit = val + 1;
                                            }
                                            else
                                            {
                                                if (_products[pind]._minR < val)
                                                    _products[pind].RedEdit = val - 1;
                                            }
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.Green:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            int val = _products[pind].GreenEdit;
                                            if (increased)
                                            {
                                                if (_products[pind]._maxG > val)
                                                    _products[pind].GreenEdit = val + 1;
                                            }
                                            else
                                            {
                                                if (_products[pind]._minG < val)
                                                    _products[pind].GreenEdit = val - 1;
                                            }
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.Blue:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            int val = _products[pind].BlueEdit;
                                            if (increased)
                                            {
                                                if (_products[pind]._maxB > val)
                                                    _products[pind].BlueEdit = val + 1;
                                            }
                                            else
                                            {
                                                if (_products[pind]._minB < val)
                                                    _products[pind].BlueEdit = val - 1;
                                            }
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.Brightness:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            int val = _products[pind].BrightEdit;
                                            if (increased)
                                            {
                                                if (_products[pind]._maxBright > val)
                                                    _products[pind].BrightEdit = val + 1;
                                            }
                                            else
                                            {
                                                if (_products[pind]._minBright < val)
                                                    _products[pind].BrightEdit = val - 1;
                                            }
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.Contrast:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            int val = _products[pind].ConEdit;
                                            if (increased)
                                            {
                                                if (_products[pind]._maxCon > val)
                                                    _products[pind].ConEdit = val + 1;
                                            }
                                            else
                                            {
                                                if (_products[pind]._minCon < val)
                                                    _products[pind].ConEdit = val - 1;
                                            }
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.Sepia:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            _products[pind].SepiaEdit = increased;
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.BandW:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            _products[pind].BandWEdit = increased;
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                case FilterNames.BGWhitener:
                                    {
                                        if (!bosprocessed.Contains(_products[pind].Edits.BO.Id))
                                        {
                                            _products[pind].BGWhitenerEdit = increased;
                                            bosprocessed.Add(_products[pind].Edits.BO.Id);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            if (ThumbnailFlushNeeded != null)
                            {
                                ThumbnailFlushNeeded(pind);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to apply image edits. " + ex.Message + ex.StackTrace);
            }

        }

        ///<summary>
        /// A property to get the number of accepted images.
        ///</summary>
        protected int NumAcceptedImages
        {
            get
            {
                int numaccepted = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._accepted)
                        numaccepted++;

                return numaccepted;
            }

        }

        ///<summary>
        /// A property to get the number of accepted images plus their quantity.
        ///</summary>
        protected int NumAcceptedPlusQuantityImages
        {
            get
            {
                int numaccepted = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._accepted)
                        numaccepted += _products[i]._currentqty;

                return numaccepted;
            }

        }

        ///<summary>
        /// A property to get the number of selected images.
        ///</summary>
        protected int NumSelectedImages
        {
            get
            {
                int _numselected = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._selected == true)
                        _numselected++;

                return _numselected;
            }

        }

        ///<summary>
        /// A property to get the number of selected images that are size expandable product.
        ///</summary>
        protected int NumSelectedMoreImageableImages
        {
            get
            {
                int _numselected = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._selected == true && _products[i]._moresizeable == true)
                        _numselected++;

                return _numselected;
            }
        }

        ///<summary>
        /// A property to get the number of selected images that can be edited.
        ///</summary>
        protected int NumSelectedEditableImages
        {
            get
            {
                int _numselected = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._selected == true && _products[i]._editable == true)
                        _numselected++;

                return _numselected;
            }
        }

        ///<summary>
        /// A property to get the number of selected images that can be cropped.
        ///</summary>
        protected int NumSelectedCropableImages
        {
            get
            {
                int _numselected = 0;

                for (int i = 0; i < _products.Count; i++)
                    if (_products[i]._selected && _products[i]._cropable)
                        _numselected++;

                return _numselected;
            }
        }

        ///<summary>
        /// A property to get the index first selected image.
        ///</summary>
        protected int NumFirstSelectedImage
        {
            get
            {
                int _numselected = -1;

                for (int i = 0; i < _products.Count; i++)
                {
                    if (_products[i]._selected)
                    {
                        _numselected = i;
                        break;
                    }

                }

                return _numselected;
            }

        }
        
        ///<summary>Creates a new product.</summary>
        protected ProductInfo CreateNewProductforShoppingCart(int qty, string prodID, ImageEdits edits)
        {
            ProductInfo prod = new ProductInfo(prodID);
            prod.NumberOfCopies = qty;
            ProductEdits ed = new ProductEdits(edits);
            prod.AddInput(ed);
            prod.ApplyDefaultCrop(0);
            prod.ProductDestinationTag = ProductInfoHelper.Instance.GetProductDestination(prodID);
            ProductSetupHelper.Instance.SetupProduct(prod);
            return prod;
        }
        protected PreviewProductImage AddNewProducttoProductList(ProductInfo prod)
        {
            PreviewProductImage npp = new PreviewProductImage();

            try
            {
                npp._accepted = true;
                npp._selected = false;
                npp._orderedproduct = prod.ProductTag;
                npp._maxqty = ProductSetupHelper.Instance.MaxCopiesForProduct(prod.ProductTag);
                npp._orgQty = prod.NumberOfCopies;
                npp._currentqty = prod.NumberOfCopies;
                npp._maxmakeoverqty = prod.NumberOfCopies;
                npp._productName = prod.ProductTag;

                npp._duplexproduct = false;
                npp._cropable = true;
                npp._rotatecropboxable = true;
                npp._quantityupdatable = true;
                npp._duplexgreetingcard = false;

                npp.ProductInfoRecord = prod;
                
                try
                {
                    npp.Image = (ProductEdits)prod[0];
                }
                catch (Exception )
                {
                }
                npp._editable = true;
                try
                {
                    npp._filename = ((ProductEdits)prod[0]).Source.Source.OriginalFileName;
                }
                catch (Exception )
                {
                }
                npp._irenderable = npp.Edits as IRenderable;
                _products.Add(npp);

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to create new product. " + ex.Message + ex.StackTrace);
            }

            return npp;
        }
    }
}
