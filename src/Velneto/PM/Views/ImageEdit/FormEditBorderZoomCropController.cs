using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditBorderZoomCropController : EditFormBaseController,
        FormEditBorderZoomCrop.IController
    {
        private double _zoomInPercent=.05;
        public double ZoomInPercent
        {
            get { return _zoomInPercent; }
        }
        private double _zoomOutPercent =.05;
        public double ZoomOutPercent
        {
            get { return _zoomOutPercent; }
        }
        private bool m_bBadImage = false;
        public bool BadImage
        {
            get { return m_bBadImage; }
        }
        private int _imagePanelWidth;
        private int _imagePanelHeight;
        private int _panNumOfPixels = 8;
        private double _minCropSize = 0.5;

        public bool RoiSetByClient
        {
            get
            {
                if (!mCropRoi.Equals(mOriginalCropRoi))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public System.Drawing.Image UserImage
        {
            get { return mUserImage; }
        }
        public System.Drawing.Image BorderImage
        {
            get { return mBorder; }
        }

        public Velneto.RetailPlatform.Imaging.Common.Roi CropROI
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
        public Velneto.RetailPlatform.Imaging.Common.Roi ImageHole
        {
            get
            {
                if (mImageHole == null)
                {
                    mImageHole = new Roi();
                }
                return mImageHole;
            }
        }
        public int ImagePanelWidth
        {
            get { return _imagePanelWidth; }
            set { _imagePanelWidth = value; }
        }
        public int ImagePanelHeight
        {
            get { return _imagePanelHeight; }
            set { _imagePanelHeight = value; }
        }

        private int mUserImageFullResW;
        private int mUserImageFullResH;

        private ProductEdits mPEG;
        private System.Drawing.Image mUserImage;

        private bool _canMoveRight = true;
        public bool CanMoveRight
        {
            get { return _canMoveRight; }
        }
        private bool _canMoveLeft = true;
        public bool CanMoveLeft
        {
            get { return _canMoveLeft; }
        }
        private bool _canMoveUp = true;
        public bool CanMoveUp
        {
            get { return _canMoveUp; }
        }
        private bool _canMoveDown = true;
        public bool CanMoveDown
        {
            get { return _canMoveDown; }
        }
        private bool _canZoomIn = true;
        public bool CanZoomIn
        {
            get { return _canZoomIn; }
        }
        private bool _canZoomOut = true;
        public bool CanZoomOut
        {
            get { return _canZoomOut; }
        }

        public bool CanChangeBorder
        {
            get
            {
                bool result = true;

                string showBorderEdit = State["show-border-edit"] as string;
                if (showBorderEdit != null && showBorderEdit.ToLower().StartsWith("false"))
                {
                    result = false;
                }

                return result;
            }
        }

        public void ChangeBorder()
        {
            this.Navigate(nav_ChangeBorder);
        }

        private System.Drawing.Image mBorder;
        private Roi mImageHole;
        private Roi mCropRoi;

        private Roi mOriginalCropRoi;

        private double widthQuantum;
        private double heightQuantum;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger=null;
        private string nav_ChangeBorder = "changeBorder";
        public FormEditBorderZoomCropController(Navigator navigator)
            : base(navigator)
        {
        }

        public virtual void EnteringForm()
        {
        }

        public virtual bool LoadEditParameters()
        {

            mPEG = GetCurrentImage() as ProductEdits;

            // get border image
            try
            {
                ICreativeCompositionEdit crEdit = (ICreativeCompositionEdit)mPEG.GetEdit(EditNames.CreativeComposeName);
                mBorder = crEdit.GetPreviewBorder(_imagePanelWidth, _imagePanelHeight);
                mImageHole = crEdit.ImageHoleRegion;
                IMXREORIENTOPERATIONCTRLLib.ImxOrientation orientation = crEdit.ImageReorient;
                if (orientation != IMXREORIENTOPERATIONCTRLLib.ImxOrientation.IMX_ORIENTATION_NORMAL)
                {
                    throw new Exception("The current implementation of BorderCropForm does not support CTS files in which the image is rotated as part of the composition");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception caught when getting preview border bitmap:\n" + ex.ToString());
            }

            // set the member variable mCropRoi to the current crop roi, if there is one
            try
            {
                mCropRoi = mPEG.RegionOfInterest;
                if (mCropRoi == null)
                {
                    mCropRoi = new Roi();
                }
                mOriginalCropRoi = new Roi(mCropRoi);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception caught when getting current crop ROI:\n" + ex.ToString());
            }

            // get width and height of user image
            try
            {
                IImageDataSupplier tmpSupplier = mPEG;
                IImageResolutionSupplier resSupplier = null;
                while (resSupplier == null && tmpSupplier != null)
                {
                    resSupplier = tmpSupplier as IImageResolutionSupplier;
                    if (resSupplier != null)
                    {
                        break;
                    }
                    tmpSupplier = tmpSupplier.Supplier;
                }
                if (resSupplier == null)
                {
                    throw new Exception("Cannot get user image size");
                }
                mUserImageFullResW = resSupplier.MaxHorizontalResolution;
                mUserImageFullResH = resSupplier.MaxVerticalResolution;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception caught when getting user image size:\n" + ex.ToString());
            }

            // if there is a reorient edit in process, switch mUserImageFullResW
            // and mUserImageFullResH if necessary
            if (mPEG.EditIsInChain(EditNames.ReorientName))
            {
                Velneto.RetailPlatform.Imaging.Common.IEditFormHelper reorientEdit = (IEditFormHelper)mPEG.GetEdit(EditNames.ReorientName);
                Orientation orientation = reorientEdit.ReadNamedOrientationParameter(ParameterNames.Orientation);
                if (orientation == Orientation.LEFTtoRIGHT || orientation == Orientation.RIGHTtoLEFT)
                {
                    int tmp = mUserImageFullResW;
                    mUserImageFullResW = mUserImageFullResH;
                    mUserImageFullResH = tmp;
                }
            }

            try
            {
                // try to nest a crop edit.  Note that there is an implicit assumption here
                // that the crop edit must be inside the core composition edit and the effects
                // and text edits, all of which are optional
                mPEG.BeginEdit2(EditNames.CropName, EditNames.CreativeComposeName+","+EditNames.TextName);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception caught when calling BeginEdit2 for crop edit:\n" + ex.ToString());
            }

            // need to set the crop region to whole image, since we're inside that conversation and we need
            // to know where the beginning roi is
            try
            {
                mPEG.RegionOfInterest = new Roi();
            }
            catch (Exception ex)
            {
                mPEG.EndEdit(false);
                throw new Exception("Exception caught when temporarily setting crop region to whole image:\n" + ex.ToString());
            }

            ComputeInitialRoi();

            RenderImage();  // local method that renders mUserImage
            if (mUserImage == null)
                return false;

            checkContraints();
            return true;
        }
        private void ComputeInitialRoi()
        {
            double borderRatio = (mBorder.Width * mImageHole.Width) / (mBorder.Height * mImageHole.Height);
            int cropW = 0, cropH = 0;
            cropW = (int)Math.Round(mCropRoi.Width * mUserImageFullResW);
            cropH = (int)Math.Round(mCropRoi.Height * mUserImageFullResH);
            double cropRatio = ((double)cropW) / ((double)cropH);
            int cropX = (int)Math.Round(mCropRoi.XLoc * mUserImageFullResW);
            int cropY = (int)Math.Round(mCropRoi.YLoc * mUserImageFullResH);
            int rightMargin = mUserImageFullResW - cropX - cropW;
            int bottomMargin = mUserImageFullResH - cropY - cropH;

            if (!AlmostEqual(cropRatio, borderRatio))
            {
                if (cropRatio < borderRatio)
                {

                    // need to widen the crop region
                    int newWidth = (int)Math.Round(cropH * borderRatio);
                    // widen as far as the left and right margins allow
                    int hShift = Math.Min(newWidth - cropW, Math.Min(2 * cropX, 2 * rightMargin));
                    cropW += hShift;
                    cropX -= hShift / 2;
                    if (cropW < newWidth - Double.Epsilon)
                    {
                        // not enough room, so figure out how much we need to shift the height and shift accordingly
                        int newHeight = (int)Math.Round(cropW / borderRatio);
                        int vShift = cropH - newHeight;
                        cropH = newHeight;
                        cropY += vShift / 2;
                    }
                }
                else
                {
                    // need to heighten the crop region
                    int newHeight = (int)Math.Round(cropW / borderRatio);
                    // heighten as far as the top and bottom margins allow
                    int vShift = Math.Min(newHeight - cropH, Math.Min(2 * cropY, 2 * bottomMargin));
                    cropH += vShift;
                    cropY -= vShift / 2;
                    if (cropH < newHeight - Double.Epsilon)
                    {
                        // not enough room, so figure out how much we need to shift the width and shift accordingly
                        int newWidth = (int)Math.Round(cropH * borderRatio);
                        int hShift = cropW - newWidth;
                        cropW = newWidth;
                        cropX += hShift / 2;
                    }
                }
            }
            mCropRoi.Width = ((double)cropW) / ((double)mUserImageFullResW);
            mCropRoi.Height = ((double)cropH) / ((double)mUserImageFullResH);
            mCropRoi.XLoc = ((double)cropX) / ((double)mUserImageFullResW);
            mCropRoi.YLoc = ((double)cropY) / ((double)mUserImageFullResH);

            return;
        }

        private void checkContraints()
        {
            // This routine checks the current Roi in relation to the possible new Roi and
            // enables/disables the pan and zoom buttons accordingly.

            // Since this routine is called after zoom or pan request, the image and its Roi have been recalculated.

            _canMoveDown = true;
            _canMoveUp = true;
            _canMoveLeft = true;
            _canMoveRight = true;
            _canZoomOut = true;
            _canZoomIn = true;


            widthQuantum = mCropRoi.Width / (mBorder.Width * mImageHole.Width);
            heightQuantum = mCropRoi.Height / (mBorder.Height * mImageHole.Height);

            double longEdge = Math.Max(_imagePanelHeight, _imagePanelWidth); // long edge of image in pixels

            double vertCropPixels = _imagePanelHeight * mCropRoi.Height;
            double horzCropPixels = _imagePanelWidth * mCropRoi.Width;
            double min = Math.Min(vertCropPixels, horzCropPixels);
            double cropMin = min / longEdge;
            Logger.LogInfo("longEdge={0} vertCropPixels={1} horzCropPixels={2} cropMin={3}", longEdge, vertCropPixels, horzCropPixels, cropMin);
            if (cropMin <= _minCropSize)
            {
                _canZoomIn = false;
            }


            if (mCropRoi.XLoc < widthQuantum)
            {
                _canMoveRight = false;
            }
            if (mCropRoi.XLoc + mCropRoi.Width >= 1 - widthQuantum)
            {
                _canMoveLeft = false;
            }
            if (mCropRoi.YLoc < heightQuantum)
            {
                _canMoveDown = false;
            }
            if (mCropRoi.YLoc + mCropRoi.Height >= 1 - heightQuantum)
            {
                _canMoveUp = false;
            }

            if (mCropRoi.Width >= 1 - widthQuantum || mCropRoi.Height >= 1 - heightQuantum)
            {
                _canZoomOut = false;
            }
            Logger.LogInfo("checkConstraints: xloc={0} yloc={1} width={2} height={3}, canZoomIn={4}, canZoomOut={5}", mCropRoi.XLoc, mCropRoi.YLoc, mCropRoi.Width, mCropRoi.Height, _canZoomIn, _canZoomOut);

        }

        public void ZoomIn()
        {

            _canZoomIn = mCropRoi.Width > _minCropSize && mCropRoi.Height > _minCropSize;
            if (!_canZoomIn)
                return;
            mCropRoi.XLoc = mCropRoi.XLoc + mCropRoi.Width * ZoomInPercent / 2;
            mCropRoi.YLoc = mCropRoi.YLoc + mCropRoi.Height * ZoomInPercent / 2;
            mCropRoi.Width = mCropRoi.Width * (1 - ZoomInPercent);
            mCropRoi.Height = mCropRoi.Height * (1 - ZoomInPercent);
            RenderImage();
            checkContraints();
        }
        public void ZoomOut()
        {

            if (AlmostEqual(mCropRoi.Width,1) || AlmostEqual(mCropRoi.Height,1))
            {
                _canZoomOut = false;
                return;
            }
            // possibleZoom: how far the crop region can grow before it covers the whole image
            double possibleZoom = (1 / mCropRoi.Width) - 1;
            double possibleHeightZoom = (1 / mCropRoi.Height) - 1;

            double scale = Math.Min(ZoomOutPercent, Math.Min(possibleZoom,possibleHeightZoom));
            
            Logger.LogInfo("ZoomOut scale={0}", scale);
            double newWidth = mCropRoi.Width * (1 + scale);
            double newHeight = mCropRoi.Height * (1 + scale);

            mCropRoi.XLoc = mCropRoi.XLoc - (newWidth - mCropRoi.Width) / 2;
            mCropRoi.YLoc = mCropRoi.YLoc - (newHeight - mCropRoi.Height) / 2;
            mCropRoi.Width = newWidth;
            mCropRoi.Height = newHeight;

            if (mCropRoi.XLoc < 0)
                mCropRoi.XLoc = 0;
            if (mCropRoi.XLoc + mCropRoi.Width > 1)
                mCropRoi.XLoc = 1 - mCropRoi.Width;
            if (mCropRoi.YLoc < 0)
                mCropRoi.YLoc = 0;
            if (mCropRoi.YLoc + mCropRoi.Height > 1)
                mCropRoi.YLoc = 1 - mCropRoi.Height;

            RenderImage();
            checkContraints();
        }
        public void MoveRight()
        {
            if (AlmostEqual(mCropRoi.XLoc, 0))
            {
                _canMoveRight = false;
                return;
            }
            double panNumOfPixelsRatio = (_panNumOfPixels * mCropRoi.Width) / (mBorder.Width * mImageHole.Width);
            if (mCropRoi.XLoc <= panNumOfPixelsRatio)
            {
                mCropRoi.XLoc = 0;
                _canMoveRight = false;
            }
            else
                mCropRoi.XLoc = mCropRoi.XLoc - panNumOfPixelsRatio;
            checkContraints();
        }
        public void MoveLeft()
        {
            if (mCropRoi.XLoc + mCropRoi.Width >= 1)
            {
                _canMoveLeft = false;
                return;
            }
            double panNumOfPixelsRatio = (_panNumOfPixels * mCropRoi.Width) / (mBorder.Width * mImageHole.Width);
            if (mCropRoi.XLoc + panNumOfPixelsRatio + mCropRoi.Width >= 1)
            {
                mCropRoi.XLoc = 1 - mCropRoi.Width;
                _canMoveLeft = false;
            }
            else
                mCropRoi.XLoc = mCropRoi.XLoc + panNumOfPixelsRatio;
            checkContraints();
        }
        public void MoveDown()
        {
            if (AlmostEqual(mCropRoi.YLoc, 0))
            {
                _canMoveDown = false;
                return;
            }
            double panNumOfPixelsRatio = (_panNumOfPixels * mCropRoi.Height) / (mBorder.Height * mImageHole.Height);
            if (mCropRoi.YLoc <= panNumOfPixelsRatio)
            {
                mCropRoi.YLoc = 0;
                _canMoveDown = false;
            }
            else
                mCropRoi.YLoc = mCropRoi.YLoc - panNumOfPixelsRatio;
            checkContraints();
        }
        public void MoveUp()
        {
            if (mCropRoi.YLoc + mCropRoi.Height >= 1)
            {
                _canMoveUp = false;
                return;
            }
            double panNumOfPixelsRatio = (_panNumOfPixels * mCropRoi.Height) / (mBorder.Height * mImageHole.Height);
            if (mCropRoi.YLoc + panNumOfPixelsRatio + mCropRoi.Height >= 1)
            {
                mCropRoi.YLoc = 1 - mCropRoi.Height;
                _canMoveUp = false;
            }
            else
                mCropRoi.YLoc = mCropRoi.YLoc + panNumOfPixelsRatio;
            checkContraints();
        }

        public void EndEditing(bool commit)
        {
            if (commit)
            {
                mPEG.RegionOfInterest = mCropRoi;
                mPEG.EndEdit(true);
            }
            else
            {
                mPEG.EndEdit(false);
            }
        }

        public override void HandlePrevious()
        {
            if (mUserImage != null)
            {
                mUserImage.Dispose();
                mUserImage = null;
            }
            RevertCrop();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            if (mUserImage != null)
            {
                mUserImage.Dispose();
                mUserImage = null;
            }
            RevertCrop();
            return base.HandleStartOver();
        }

        public override void HandleAction()
        {
            if (mUserImage != null)
            {
                mUserImage.Dispose();
                mUserImage = null;
            }

            if (NeedText && !mPEG.EditIsInChain(EditNames.TextName))
            {
                this.Navigate("NeedText");
                return;
            }
            
            base.HandleAction();
        }

        public bool NeedText
        {
            get
            {
                bool needText = false;
                if (State.Contains("needs-text"))
                {
                    string val = State["needs-text"].ToString();
                    if (val.ToLower().Trim().Equals("true"))
                        needText = true;
                }
                return needText;
            }
        }
        public virtual void HandleRenderError()
        {
            // default implementation - can be overridden to do either this or
            // go to some other state
            this.HandlePrevious();
        }

        private bool AlmostEqual(double a, double b)
        {
            return this.AlmostEqual(a, b, Double.Epsilon);
        }
        private bool AlmostEqual(double a, double b, double epsilon)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        /// <summary>
        /// A convenience property for getting a reference to the logger.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditBorderZoomCropConroller");
                }
                return _logger;
            }
        }

        // this and all local helper methods assume we're in a BeginEdit2 for a crop edit

        /// <summary>
        /// This method is called from HandlePrevious and HandleStartOver.  The desired
        /// behavior is to completely revert to any border that was in use at the time
        /// this form was entered, while keeping any changes made within this form and
        /// pressing OK or Next.  An alternative behavior would be to keep changes made in
        /// this form even after HandlePrevious and HandleStartOver are clicked.
        /// </summary>
        private void RevertCrop()
        {
            EndEditing(false);
        }

        private void RenderImage()
        {
            m_bBadImage = false;
            // First, compute the image preview size to render
            uint renderSize = 0;
            if (mUserImageFullResW > mUserImageFullResH)
            {
                // this means the image is landscape
                renderSize = (uint)(mBorder.Width * mImageHole.Width / mCropRoi.Width);
                if (renderSize > mUserImageFullResW)
                {
                    // -smaller-side, reorient-aware
                    renderSize = (uint)mUserImageFullResW;
                }
            }
            else
            {
                // this means the image is portrait
                renderSize = (uint)(mBorder.Height * mImageHole.Height / mCropRoi.Height);
                if (renderSize > mUserImageFullResH)
                {
                    // -smaller-side, reorient-aware
                    renderSize = (uint)mUserImageFullResH;
                }
            }

            // be sure we need to re-render the image
            if (mUserImage != null)
            {
                if (mUserImage.Width > mUserImage.Height)
                {
                    // landscape
                    if (mUserImage.Width == renderSize)
                    {
                        // already rendered at this size
                        return;
                    }
                }
                else
                {
                    // portrait
                    if (mUserImage.Height == renderSize)
                    {
                        // already rendered at this size
                        return;
                    }
                }
            }
            System.Drawing.Image tmpUserImage = null;
            try
            {
                Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest req =
                    new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest(
                    "FormEditBorderZoomCropController", // id of this object
                    mPEG,                           // Irenderable that we want rendered
                    null,                   // event handler to call when the thread completes the job
                    renderSize,                    // Desired pixel width and height
                    ImageSize.FITIN                    // fit the image within the given size
                    );
                Logger.LogInfo("RenderImage adding RenderRequest to RenderThread and waiting");
                RenderThread.Queue.AddAndWait(req, out tmpUserImage);
                Logger.LogInfo("RenderThread has returned");

                if (tmpUserImage == null)
                {
                    throw new Exception("User image render returned null Image object");
                }
            }

            catch (Exception ex)
            {
                m_bBadImage = true;
                throw new Exception("Exception caught when rendering user image:\n" + ex.ToString());
            }

            if (mUserImage != null)
            {
                mUserImage.Dispose();
            }
            mUserImage = tmpUserImage;
        }

        public void ClipRoi()
        {
            /* adding this method to the controller allows HandleBegin
             * to code against this type specifically, rather than 
             * the parent type - because PhotoGiftingBaseController
             * will not have this method, but this type will... 
             * this will NOT work for the case where a sub-controller
             * uses the same concrete class that this class uses. 
             * it will always act as a parent.*/
        }
    }
}
