using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormEditCanvasZoomCropController.
    /// </summary>
    public class FormEditCanvasZoomCropController : EditFormBaseController, FormEditCanvasZoomCrop.IController
    {
        #region Member Variables

        private const string PREVIEW_SUFFIX = "_preview";
        private IProductItem _currentItem = null;
        private double prodHeight; // width and height of product
        private double prodWidth;
        private double imageCropWidth; // crop area height and width
        private double imageCropHeight;
        private string defaultProductID;

        private Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits mPEG = null;
        private Image mUserImage = null;
        private Roi mCropRoi = null;
        private double _wrapBorderSize;

        // Used to remember the inital crop window in the case the user hits
        // the START OVER button. init initial Roi to full image not uninitialized garbage
        private Roi _roi = new Roi(0.0, 0.0, 1.0, 1.0);
        private double _zoomInPercent = 0.05;
        private double _zoomOutPercent = 0.05;
        private double _cropMovePercent = 0.05;
        private LoggingHelper _logger = null;
        private CanvasHelper _canvasHelper = new CanvasHelper();

        protected int _currentPreviewPage;
        #endregion

        #region Constructor

        /// <summary>
        /// Construct a FormEditCanvasZoomCropController.
        /// </summary>
        public FormEditCanvasZoomCropController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormEditCanvasZoomCropController");
        }

        #endregion

        #region IFormEditCanvasZoomCropController Methods

        // Gives access to the image during initialization
        public Image UserImage
        {
            get
            {
                return mUserImage;
            }
        }

        public Roi CropROI
        {
            get
            {
                if (mCropRoi == null)
                {
                    mCropRoi = new Roi();
                }
                return mCropRoi;
            }
        }

        public virtual void EnteringForm()
        {
            _currentItem = null;
            ProductEdits productEdits = this.GetCurrentImage() as ProductEdits;

            // get the current size of the wrap border
            double wrapPadSize = padSize();
            if (this.borderApp())
            {
                this._wrapBorderSize = this.borderSize();
            }
            else
            {
                this._wrapBorderSize = this.wrapSize();
            }

            // Save the original crop area (of the current image)
            productEdits.BeginEdit(EditNames.CropName, false);

            mCropRoi = null;
            this.CropROI.XLoc = productEdits.RegionOfInterest.XLoc;
            this.CropROI.YLoc = productEdits.RegionOfInterest.YLoc;
            this.CropROI.Height = productEdits.RegionOfInterest.Height;
            this.CropROI.Width = productEdits.RegionOfInterest.Width;

            double imageHeight = productEdits.ProductInputHeight * this.CropROI.Height;
            double imageWidth = productEdits.ProductInputWidth * this.CropROI.Width;

            productEdits.EndEdit(true);

            // WE RE-USE THE OLD ROI TO OVERRIDE THE OLD ONE OVER AND OVER FROM THE GUI
            _roi = CropROI;

            // Find the required crop area (from coordinates in the XML app
            // config file).
            try
            {
                ProductInfo.ProductDefinition prodDef = ProductInfo.GetDefinition((string)this.State["CURRENTPRODUCTID"]);
                this.defaultProductID = this.CurrentItem.ProductID;

                if (imageHeight > imageWidth)
                {
                    if (prodDef.MainHoleHeight > prodDef.MainHoleWidth)
                    {
                        this.imageCropHeight = prodDef.MainHoleHeight - wrapPadSize;
                        this.imageCropWidth = prodDef.MainHoleWidth - wrapPadSize;
                        this.prodHeight = this.imageCropHeight + (2 * this._wrapBorderSize);
                        this.prodWidth = this.imageCropWidth + (2 * this._wrapBorderSize);
                    }
                    else
                    {
                        this.imageCropWidth = prodDef.MainHoleHeight - wrapPadSize;
                        this.imageCropHeight = prodDef.MainHoleWidth - wrapPadSize;

                        this.prodWidth = this.imageCropWidth + (2 * this._wrapBorderSize);
                        this.prodHeight = this.imageCropHeight + (2 * this._wrapBorderSize); ;
                    }
                }
                else // landscape since image width > height otherwise
                {
                    if (prodDef.MainHoleHeight > prodDef.MainHoleWidth)
                    {
                        this.imageCropWidth = prodDef.MainHoleHeight - wrapPadSize;
                        this.imageCropHeight = prodDef.MainHoleWidth - wrapPadSize;

                        this.prodWidth = this.imageCropWidth + (2 * this._wrapBorderSize);
                        this.prodHeight = this.imageCropHeight + (2 * this._wrapBorderSize); ;
                    }
                    else
                    {
                        this.imageCropHeight = prodDef.MainHoleHeight - wrapPadSize;
                        this.imageCropWidth = prodDef.MainHoleWidth - wrapPadSize;

                        this.prodHeight = this.imageCropHeight + (2 * this._wrapBorderSize); ;
                        this.prodWidth = this.imageCropWidth + (2 * this._wrapBorderSize);
                    }
                }
            }
            catch (Exception)
            {
                // nothing here
            }

        }

        /// <summary>
        /// take the current crop area width and height and transposes the values
        /// this is used to rotate the crop area for landscape images that want to
        /// use the default portrait crop area
        /// </summary>
        public void RotateCrop()
        {
            double tempImageCropHeight = this.imageCropHeight;
            this.imageCropHeight = this.imageCropWidth;
            this.imageCropWidth = tempImageCropHeight;

            double tempProdHeight = this.prodHeight;
            this.prodHeight = this.prodWidth;
            this.prodWidth = tempProdHeight;
        }

        public OrientationEnum2 ProductOrientation(Image img)
        {
            if (img.Width > img.Height)
            {
                return OrientationEnum2.Landscape;
            }
            else
            {
                return OrientationEnum2.Portrait;
            }
        }

        public double wrapSize()
        {
            double sizeOfBorder = CanvasPrintsSettings.galleryWrap;

            // Check to see if EIA is enabled
            if (this.wrapAppEIA())
            {
                try
                {
                    sizeOfBorder = this._canvasHelper.EIAGalleryWrap(this.CurrentItem.ProductID);
                    if (sizeOfBorder == 0)
                        this._logger.LogWarn("FormEditCanvasZoomCropController - Gallery wrap size returned by EIAGalleryWrap is 0 for product id = " + this.CurrentItem.ProductID);
                }
                catch (Exception ex)
                {
                    this._logger.LogErr("FormEditCanvasZoomCropController - Failed to get the galleryWrap property of the ProductProperty table for the canvas wrap product = " + this.CurrentItem.ProductID + " , " + ex);
                }
            }

            return sizeOfBorder;
        }


        public double padSize()
        {

            double sizeOfPad = 4; // four inches is the default

            if (this.wrapAppEIA()) // Check to see if EIA is enabled
            {
                try  // The GalleryWrap in the ProductProperty table is per the configXMLFile.xml.  
                // Multiple by 2 since GalleryWrap is the total added on both sides
                {
                    sizeOfPad = this._canvasHelper.EIAGalleryWrap(this.CurrentItem.ProductID) * 2; ;
                }
                catch (Exception)
                {
                    this._logger.LogWarn("FormEditCanvasZoomCropController - Error calculating the padded size because we could not get the wrap size for productid = " + this.CurrentItem.ProductID);
                }
            }

            return sizeOfPad;
        }


        public double borderSize()
        {
            return CanvasPrintsSettings.borderSize;
        }

        public double BorderWrapSize
        {
            get { return this._wrapBorderSize; }
        }


        public double ProductW
        {
            get { return this.prodWidth; }
        }

        public double ProductH
        {
            get { return this.prodHeight; }
        }

        public double ImageCropW
        {
            get { return this.imageCropWidth; }
        }

        public double ImageCropH
        {
            get { return this.imageCropHeight; }
        }

        public double ZoomCropPercentIn
        {
            get { return this._zoomInPercent; }
        }

        public double ZoomCropPercentOut
        {
            get { return this._zoomOutPercent; }
        }

        public double CropMovePercent
        {
            get { return this._cropMovePercent; }
        }

        public bool ZoomAlreadyDone // check to see if user has used GUI' zoom buttons in crop window,
            // FormEditCanvasZoomCrop has done SaveEdit(rect) when 'zoom' has been touched
        {
            get
            {
                if (this.State.Contains("canvas-Edit-Done")) // if zoom has been pressed in crop process this is in the state container and is true
                {

                    return true; // do NOT re-show a full image for crop context
                }
                else
                {
                    return false;// always show this when start a new crop process
                }
            }
        }

        public string CanvasProductID
        {
            get { return this.defaultProductID; }
        }


        public void SaveEdit(System.Drawing.RectangleF rect)
        {
            ProductEdits productEdits = this.GetCurrentImage() as ProductEdits;

            // Store the crop area
            Roi roi = new Roi(rect);

            productEdits.BeginEdit(EditNames.CropName, false);
            productEdits.RegionOfInterest = roi;

            productEdits.EndEdit(true);

            // add an indication that the user has pressed a zoom button
            // this is a state container just for the canvas flow use to
            // indicate that zoom has been pressed with a crop process
            // so the next time user touches crop button (when it is ait zoom level)
            // it will NOT show a full image
            if (!this.State.Contains("canvas-Edit-Done"))
            {
                this.State.Add("canvas-Edit-Done", true);
            }

            if (mUserImage != null)
            {
                this.mUserImage.Dispose();
                this.mUserImage = null;
            }
        }

        /// <summary>
        /// The user wants to go back.  We need to reset the crop area and go back.
        /// </summary>
        public override void HandlePrevious()
        {
            ProductEdits productEdits = this.GetCurrentImage() as ProductEdits;

            // Store the crop area
            Roi roi = new Roi(_roi);

            productEdits.BeginEdit(EditNames.CropName, false);
            productEdits.RegionOfInterest = roi;

            productEdits.EndEdit(true);

            if (mUserImage != null)
            {
                this.mUserImage.Dispose();
                this.mUserImage = null;
            }

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            ProductEdits productEdits = this.GetCurrentImage() as ProductEdits;

            // Store the crop area
            Roi roi = new Roi(_roi);

            productEdits.BeginEdit(EditNames.CropName, false);
            productEdits.RegionOfInterest = roi;

            productEdits.EndEdit(true);

            if (mUserImage != null)
            {
                this.mUserImage.Dispose();
                this.mUserImage = null;
            }

            return base.HandleStartOver();
        }

        /// <summary>
        /// Handle Errors from the UI
        /// </summary>
        public virtual void HandleRenderError()
        {
            HandlePrevious();
        }


        #endregion

        #region Properties

        private IProductItem CurrentItem
        {
            get
            {
                if (_currentItem == null)
                {
                    ProductItemIdentifier id = (ProductItemIdentifier)this.State["context-item-id-selected"];

                    if (id != null)
                    {
                        try
                        {
                            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                            IConvertIDToObject converter = session.GetBusinessObject("mike") as IConvertIDToObject;

                            _currentItem = converter.ConvertProductItemID(id);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("FormComboImageController - Exception converting a product ID to an IProductItem object", ex);
                        }
                    }

                    if (_currentItem == null)
                    {
                        _logger.LogErr("FormComboImageController:CurrentItem - no current IProductItem was found in the State data");
                    }
                }

                return _currentItem;
            }

            set
            {
                _currentItem = null;
            }
        }

        private bool AlmostEqual(double a, double b)
        {
            return AlmostEqual(a, b, double.Epsilon);
        }

        private bool AlmostEqual(double a, double b, double epsilon)
        {
            double diff = Math.Abs(a - b);
            return Math.Abs(diff) <= epsilon;
        }

        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("FormEditCanvasZoomCropConroller");
                }
                return _logger;
            }
        }

        #endregion

        #region Functions

        public bool borderApp()
        {

            if (this.State["Border"].Equals("True"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks for the value stored in the context
        /// based on the key passed.  More specifically, this method is used to
        /// check to see if Gallery Wrap is true
        /// </summary>
        /// <returns>bool of whether the feature was chosen</returns>
        public bool wrapApp()
        {
            if (this.State["Wrap"].Equals("True"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks for the value stored in the context
        /// based on the key passed.  More specifically, this method is used to
        /// check to see if Gallery Wrap EIA is true
        /// </summary>
        /// <returns>bool of whether the feature was chosen</returns>
        public bool wrapAppEIA()
        {
            if (this.State.Contains("WrapEIA") 
                && (this.State["WrapEIA"].Equals("True")))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion


        #region IController Members

        /// <summary>
        /// Gets the image data associated with the current product item
        /// </summary>
        /// <param name="maxDimension">
        /// desired maximum width or breath of image data. It's only a hint.
        /// The actual size of the image may not be this size.
        /// </param>
        /// <returns>and image object</returns>
        public virtual Image GetPreviewImage(int maxDimension)
        {
            IEditImage peg = this.GetCurrentImage();
            IEditFormHelper formHelper = peg.BeginEdit(EditNames.CropName, false);

            formHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1.0, 1.0));

            peg.EndEdit(true);

            IRenderable renderable = this.GetCurrentImage() as IRenderable;
            if (renderable == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            RenderRequest request = new RenderRequest("FormEditZoomCropController",
                        renderable,
                        null,
                        (uint)maxDimension,
                        ImageSize.Preview);

            Image retVal = null;

            request.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;

            bool bSyncRenderWasSuccessful = !RenderThread.Queue.AddAndWait(request, out retVal);
            if (bSyncRenderWasSuccessful)
            {
                if (retVal != null)
                {
                    retVal.Dispose();
                    retVal = null;
                }
                throw new Exception("Error during synchronous render preview image.");
            }

            return retVal;
        }

        #endregion
    }
}
