/*
 * Controller for a photo-ID crop screen: it reads zoom and crop limits from the current image's
 * crop edit, derives a starting region of interest whose aspect matches the target crop size held
 * in shared navigation State, and writes the region and fit flag back to the image. Each read or
 * write opens the crop edit with BeginEdit and closes it with EndEdit, using true after writing.
 * LoadEditParameters must run before the aspect and size properties hold real values, because it
 * fills the image, crop and hole dimensions and recomputes the region. Leaving the screen backward
 * or starting over restores the starting region and fit flag first. Passport guide settings are
 * chosen in the constructor from the destination and output immediacy stored in State.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormPhotoIDZoomCropController : EditFormBaseController,
        FormPhotoIDZoomCrop.IController       
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private bool passportGuideEnabled;
        private int passportGuideHeadSize;
        /// <summary>
        /// Defaults to 25, but every branch of GetPassportGuideInfo replaces it, so this value only
        /// shows if that method throws first.
        /// </summary>
        private int passportGuideCrownSize = 25;

        /// <summary>
        /// Holds one edit's type, id and parameters; the Save methods below fill an instance and
        /// keep no reference to it.
        /// </summary>
        public class EditData
        {
            public string editType;
            public int editID;
            public Roi cropRoi;
            public double redEyeLevel;
            public NormalizedXYCoord redEyeCoord = new NormalizedXYCoord(0,0);
        }
        
        public FormPhotoIDZoomCropController(Navigator navigator):base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPhotoIDZoomCropController");
            // Runs during construction, so the "Destination" and "output-immediacy" State entries
            // must already be set by the time this controller is created.
            GetPassportGuideInfo();
        }

        #region members

        private GuidelineImageViewer _cropViewer;
        private bool _cropModeAdult = true;

        /// <summary>
        /// Normalized 0..1 region the user is editing; both regions start as the full frame.
        /// </summary>
        private Roi _roi = new Roi(0, 0, 1, 1);
        private Roi _startingRoi = new Roi(0, 0, 1, 1);

        private ProductEdits productEditImage = null;

        private string _editMode = "";

        /// <summary>
        /// Step and limit defaults; LoadEditParameters overwrites all six with values read from the
        /// crop edit.
        /// </summary>
        private double _zoomInPercent = .025;
        private double _zoomOutPercent = .025;
        private double _minCropSize = .30;
        private double _cropMovePercent = .01;
        private double _maxZoomCropRatio = 0.5;
        private double _minZoomCropRatio = 0.5;

        private double cropAspect = 1;
        private bool _startingFitMode = false;
        private bool _fitMode = false;

        private double imageWidth = 0;
        private double imageHeight = 0;
        private double cropWidth = 0;
        private double cropHeight = 0;
        /// <summary>
        /// Target crop size in pixels from the "crop-size" State entry; holeAspect is width over
        /// height and falls back to 1.
        /// </summary>
        private double holeWidth = 0;
        private double holeHeight = 0;
        private double holeAspect = 1;

        private Image _cachedImage = null;

        private bool mRenderError = false;
        #endregion members

        #region properties
                
        public GuidelineImageViewer axImxViewer
        {
            get { return _cropViewer; }
            set { _cropViewer = value; }
        }

        public Image GetCachedImage()
        {
            return _cachedImage;
        }

        public bool CropModeAdult
        {
            get { return _cropModeAdult; }
            set { _cropModeAdult = value; }
        }

        public bool RenderError
        {
            get { return mRenderError; }
        }
                
        public bool ShouldShowLowResWarning
        {
            get
            {
                // Measures resolution with the user's current crop: commit _roi, read the product
                // instance's resolution check, then reset the crop edit.
                bool showWarning = false;                
                IEditImage ie = GetCurrentImage();                
                
                IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
                ie.EndEdit(true);
                
                IProductInstance upp = (IProductInstance)base.State["current-product-instance"];                
                showWarning = !upp.ProductResolutionOK;                

                //revert the starting roi back
                Roi tempRoi = new Roi(0,0,1,1);
                helper = ie.BeginEdit(EditNames.CropName, false);
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, tempRoi);
                ie.EndEdit(true);

                return showWarning;
            }
        }

        public double CropAspect
        {
            get { return cropAspect; }
        }
        public double ImageWidth
        {
            get { return imageWidth; }
        }
        public double ImageHeight
        {
            get { return imageHeight; }
        }
        public double HoleAspect
        {
            get { return holeAspect; }
        }
        public double HoleWidth
        {
            get { return holeWidth; }
        }
        public double HoleHeight
        {
            get { return holeHeight; }
        }

        public double ZoomInPercent
        {
            get { return _zoomInPercent; }
        }
        public double ZoomOutPercent
        {
            get { return _zoomOutPercent; }
        }
        public double MinCropSize
        {
            get { return _minCropSize; }
        }
        public double CropMovePercent
        {
            get { return _cropMovePercent; }
        }
        public double MaxZoomCropRatio
        {
            get { return _maxZoomCropRatio; }
        }
        public double MinZoomCropRatio
        {
            get { return _minZoomCropRatio; }
        }


        public Roi StartingRegionOfInterest
        {
            get { Roi r = new Roi(_startingRoi); return r; }
        }

        public Roi RegionOfInterest
        {
            get { Roi r = new Roi(_roi); return r; }
            set 
            {
                _roi = new Roi(value);

                // Each field is clamped to [0,1] on its own; XLoc + Width is not limited, so XLoc
                // 0.8 with Width 0.5 is kept as given.
                if (_roi.XLoc < 0)
                    _roi.XLoc = 0;
                else if (_roi.XLoc > 1)
                    _roi.XLoc = 1;

                if (_roi.YLoc < 0)
                    _roi.YLoc = 0;
                else if (_roi.YLoc > 1)
                    _roi.YLoc = 1;

                if (_roi.Width < 0)
                    _roi.Width = 0;
                else if (_roi.Width > 1)
                    _roi.Width = 1;

                if (_roi.Height < 0)
                    _roi.Height = 0;
                else if (_roi.Height > 1)
                    _roi.Height = 1;

                // Rounds to four places after clamping, so a Width of 0.123456 is stored as
                // 0.1235.
                _roi.XLoc = Math.Round(_roi.XLoc, 4);
                _roi.YLoc = Math.Round(_roi.YLoc, 4);
                _roi.Height = Math.Round(_roi.Height, 4);
                _roi.Width = Math.Round(_roi.Width, 4);
            }
        }

        public bool FitMode
        {
            get { return _fitMode; }
            set
            {
                // The flag is written to the crop edit at once, not deferred to HandleAction, so
                // the rendered image follows the toggle immediately.
                _fitMode = value;

                IEditImage ie = GetCurrentImage();
                IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
                helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, _fitMode);
                ie.EndEdit(true);
            }
        }

        public string ProductID
        {
            get { return GetCurrentItem().ProductID; }
        }

        public string EditMode
        {
            get { return _editMode; }
            set { _editMode = value; }
        }

        public virtual void HandleRenderError()
        {
            // Drops the cached image before navigating back, since HandlePrevious leaves this
            // screen.
            DisposeCachedImage();
            HandlePrevious();
        }

        #endregion properties

        //HS1.1 PhotoId Changes
        public bool PassportGuideEnabled
        {
            get { return passportGuideEnabled; }
        }
        public int PassportGuideHeadPercentage
        {
            get { return passportGuideHeadSize; }
        }
        public int PassportGuideAboveCrownPercentage
        {
            get { return passportGuideCrownSize; }
        }
        //HS1.1 PhotoId Changes End


        public virtual void EnteringForm()
        {
        }

        public ViewChange ShouldShowView()
        {
            return ViewChange.None;
        }

        public virtual void LoadEditParameters()
        {
            // The as-cast yields null if the current image is not a ProductEdits, and the next
            // line then fails.
            productEditImage = GetCurrentImage() as ProductEdits;

            IEditFormHelper helper = productEditImage.BeginEdit(EditNames.CropName, false);
            _zoomInPercent = helper.ReadNamedDoubleParameter(ParameterNames.ZoomInAmount);
            _zoomOutPercent = helper.ReadNamedDoubleParameter(ParameterNames.ZoomOutAmount);
            _minCropSize = helper.ReadNamedDoubleParameter(ParameterNames.MinZoomAmount);
            _cropMovePercent = helper.ReadNamedDoubleParameter(ParameterNames.CropMoveAmount);
            _maxZoomCropRatio = helper.ReadNamedDoubleParameter(ParameterNames.MaxZoomCropRatio);
            _minZoomCropRatio = helper.ReadNamedDoubleParameter(ParameterNames.MinZoomCropRatio);

            _startingFitMode = helper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
            _fitMode = _startingFitMode;
            // In fit mode the crop edit is removed and committed, then reopened so the region is
            // read from the fresh edit that replaces it; otherwise the region starts as a copy of
            // the full-frame starting region.
            if (_startingFitMode)
            {
                productEditImage.RemoveEdit(EditNames.CropName);                
                productEditImage.EndEdit(true);
                helper = null;
                helper = productEditImage.BeginEdit(EditNames.CropName, false);  //this is required because of the edit we removed
                _roi = helper.ReadNamedRoiParameter(ParameterNames.CropRegion);
            }
            else
            {
                _roi = new Roi(_startingRoi);
            }
            productEditImage.EndEdit(false);

            // An odd rotation value swaps width and height, so the dimensions describe the image
            // as displayed after reorientation.
            helper = productEditImage.BeginEdit(EditNames.ReorientName, false);
            int rotate = helper.ReadNamedIntParameter(ParameterNames.Rotation);
            productEditImage.EndEdit(false);
            if (rotate % 2 == 0)
            {
                imageWidth = productEditImage.Width;
                imageHeight = productEditImage.Height;
            }
            else
            {
                imageWidth = productEditImage.Height;
                imageHeight = productEditImage.Width;
            }

            // With the starting region at full frame these equal the oriented image size, e.g.
            // 1200 x 1600 gives cropAspect 0.75.
            cropWidth = _startingRoi.Width * imageWidth;
            cropHeight = _startingRoi.Height * imageHeight;
            cropAspect = cropWidth / cropHeight;

            try
            {
                // If the entry is missing or not a Size, the unboxing throws and the hole falls
                // back to 1 x 1, an aspect of 1.
                Size cs = (Size)base.State["crop-size"];
                holeWidth = cs.Width;
                holeHeight = cs.Height;
            }
            catch (Exception)
            {
                holeWidth = 1;
                holeHeight = 1;
            }

            // Guards the division; a zero height yields aspect 1 rather than infinity or NaN.
            if (holeHeight != 0)
                holeAspect = holeWidth / holeHeight;
            else
                holeAspect = 1;


            // Must follow the dimension and aspect setup above, because it reads cropAspect,
            // holeAspect and the crop and image sizes.
            ReCalOriginalRoi();
        }

        public void SaveRotateCropEdit(int editID)
        {
            EditData ed = new EditData();
            ed.editType = "RotateCrop";
            ed.editID = editID;
        }

        public void SaveCropEdit(int editID)
        {
            EditData ed = new EditData();
            ed.editType = "CropZoom";
            ed.editID = editID;
            ed.cropRoi = _roi;
        }
        
        public virtual Image GetPreviewImage(int maxDimension)
        {
            try
            {
					IEditImage ie = GetCurrentImage();
					
					// Clears the crop before rendering so the preview shows the whole image; the
					// crop edit is left at full frame afterwards.
					IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
					helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
					ie.EndEdit(true);
					
					// Use render service to generate prod instance preview
					IRenderable renderableProdInst = GetCurrentImage() as IRenderable;
					
					if (renderableProdInst == null)
						throw new Exception("Image data supplier does not implement IRenderable");
					
					RenderRequest renderRequest = new RenderRequest("FormPhotoIDZoomCropController",
						renderableProdInst, null, (uint)maxDimension, ImageSize.CategoryPreview);
					
					Image img = null;
					// Blocks until the render thread finishes the request; the image comes back
					// through the out parameter.
					if (!RenderThread.Queue.AddAndWait(renderRequest, out img))
					{
						img.Dispose();
						img = null;
						throw new Exception("Error during synchronous render preview image.");
					}
					
					return img;

            }
            catch (Exception)
            {
                return null;
            }
        }

        public override void HandleAction()
        {
            IEditImage ie = GetCurrentImage();

            IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
            // Fit mode commits a full-frame region together with PrintFullImage true; otherwise
            // the user's region is committed with the flag false.
            if (_fitMode)
            {
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
            }
            else
            {
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
            }

            helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, _fitMode);
            ie.EndEdit(true);

            DisposeCachedImage();

            base.HandleAction();

        }

        public override void HandlePrevious()
        {
            // Restores the crop edit before the State entries that identify the image and crop
            // size are removed and control moves back.
            RevertCrop();

            base.State.Remove("image-to-edit");
            base.State.Remove("crop-size");
            base.State.Remove("item-to-edit");            

            base.HandlePrevious();
            
        }

        public override bool HandleStartOver()
        {
            RevertCrop();

            return base.HandleStartOver();
        }

        [CLSCompliant(false)]
        public IRenderable GetRenable()
        {
            // Commits the current region first, so the returned renderable draws the image with
            // the user's crop.
            IEditImage ie = GetCurrentImage();
            IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
            helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
            ie.EndEdit(true);

            IRenderable r = GetCurrentImage() as IRenderable;
            return r;
        }

        public virtual void rotatePicClicked()
        {
            // Each click adds one 90 degree rotation through the base class.
            int angle = 90;
            ApplyRotateToCurrentImage(angle);
        }

        public bool ShowRoiBox
        {
            get { return new PhotoIDSettings().ShowRoiBox(); }
        }

        #region private methods

        /// <summary>
        /// Writes back the region and fit flag captured at load time, undoing any crop or fit
        /// changes made on this screen.
        /// </summary>
        private void RevertCrop()
        {
            IEditImage ie = GetCurrentImage();
            IEditFormHelper helper = ie.BeginEdit(EditNames.CropName, false);
            helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _startingRoi);
            helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, _startingFitMode);
            ie.EndEdit(true);
        }

        /// <summary>
        /// Narrows the full-frame region to the hole's aspect and centres it: if the image is wider
        /// than the hole, the width shrinks; if it is taller, the height shrinks.
        /// </summary>
        private void ReCalOriginalRoi()
        {
            try
            {
                Roi tempRoi = new Roi(_roi);
                if (cropAspect > holeAspect)
                {
                    // Example: image 1600 x 1200 (aspect 1.333) and hole aspect 1 give Width = 1 *
                    // 1200 / 1600 = 0.75 and XLoc += (1 - 0.75) / 2 = 0.125.
                    tempRoi.Width = holeAspect * cropHeight / ImageWidth;
                    tempRoi.XLoc += Math.Abs(_startingRoi.Width - tempRoi.Width) / 2;
                }
                else if (cropAspect < holeAspect)
                {
                    // Example: image 1200 x 1600 (aspect 0.75) and hole aspect 1 give Height =
                    // 1200 / 1600 = 0.75 and YLoc += 0.125, a centred band.
                    tempRoi.Height = cropWidth / (holeAspect * imageHeight);
                    tempRoi.YLoc += Math.Abs(tempRoi.Height - _startingRoi.Height) / 2;
                }


                tempRoi.XLoc = Math.Round(tempRoi.XLoc, 4);
                tempRoi.YLoc = Math.Round(tempRoi.YLoc, 4);
                tempRoi.Height = Math.Round(tempRoi.Height, 4);
                tempRoi.Width = Math.Round(tempRoi.Width, 4);

                _roi = tempRoi;
            }
            catch(Exception){}
        }

        private void GetPassportGuideInfo()
        {
            // A missing destination is treated as empty, so it falls through to the lab or thermal
            // settings.
            string destination = (string)State["Destination"];
            if (destination == null)
                destination = "";
            // Behind-the-counter thermal takes priority; otherwise IsLab picks lab settings and
            // everything else uses thermal settings.
            if (destination.Equals("BehindTheCounterThermal"))
            {
                passportGuideEnabled = BtcSettings.Instance.ThermalPrintProductsPhotoIDPassportGuideEnabled;
                passportGuideHeadSize = ParseHeadSize(BtcSettings.Instance.ThermalPrintProductsPhotoIDHeadSize);
                passportGuideCrownSize = ParseHeadSize(BtcSettings.Instance.ThermalPrintProductsPhotoIDCrownSize);
            }
            else if (IsLab())
            {
                passportGuideEnabled = LabSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
                passportGuideHeadSize = ParseHeadSize(LabSettings.Instance.PrintProductsPhotoIDHeadSize);
                passportGuideCrownSize = ParseHeadSize(LabSettings.Instance.PrintProductsPhotoIDCrownSize);
            }
            else
            {
                passportGuideEnabled = ThermalSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
                passportGuideHeadSize = ParseHeadSize(ThermalSettings.Instance.PrintProductsPhotoIDHeadSize);
                passportGuideCrownSize = ParseHeadSize(ThermalSettings.Instance.PrintProductsPhotoIDCrownSize);
            }
        }

        private bool IsLab()
        {
            try
            {
                // Lab is chosen only when "output-immediacy" exists and its text, lower-cased,
                // equals "hours"; any exception counts as not lab.
                if ((State.Contains("output-immediacy")) && (State["output-immediacy"].ToString().ToLower() == "hours"))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private int ParseHeadSize(string str)
        {
            int ret = 0;
            
            // Drops the final character and parses the rest as a 16-bit integer, so "70x" gives
            // 70; an empty or null string, or a non-numeric remainder, throws.
            ret = Convert.ToInt16(str.Remove(str.Length - 1, 1));
            
            return ret;
        }

        private void DisposeCachedImage()
        {
            if (_cachedImage != null)
            {
                // Errors from Dispose are swallowed, and the field is set to null either way, so
                // repeated calls do nothing.
                try
                {
                    _cachedImage.Dispose();
                }
                catch{}

                _cachedImage = null;
            }
        }
        #endregion private methods
    }
}
