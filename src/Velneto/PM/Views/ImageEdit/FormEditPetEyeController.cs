using System;
using System.Drawing;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
	#region Class FormEditPetEyeController
    public class FormEditPetEyeController : EditFormBaseController, FormEditPetEye.IController
    {
        #region Constants
        private const string CONFIG_KEY_PE = "PetEyeCorrectionThreshold\\CorrectionThreshold";
        #endregion

        #region Fields
        protected BaseUserEditHelper mHelper; // Helper instance for communication with the Velneto.PM.ImageEdit.PetEye DLL
        protected IEditImage mImage; // The image on which the edits are being applied
        protected int mCorrection = 0; // number of corrections applied to the test rectangle
        // data for Rn around image to take correlation sample from
        private double mCropWidth = 1.0, mCropHeight = 1.0;
        private double mCropX = 0.0, mCropY = 0.0;
        // These are used to interact between the form and the render thread
        private Image _cachedImage = null;
        protected int mMinCorrection;
        protected int mMaxCorrection;
        private bool mRenderError;

        protected Stack<Roi> _correctionRoiStack;

        #endregion

        public FormEditPetEyeController(Navigator navigator)
            : base(navigator)
        {
        }
        #region Properties
        
        public bool RenderError { get { return mRenderError; } }
        public virtual bool ShowAutoRedeyeMessage
        {
            get { return false; }
        }
        
        public int MaxCorrectionValue { get { return mMaxCorrection; } }
        public int MinCorrectionValue { get { return mMinCorrection; } }

		#endregion
		
		#region Methods

        public virtual void CropRectChanged()
        {
            mCorrection = 0;
            // Do not update stored image here because it will also refresh the roi
        }

        public virtual int CorrectionValue
        {
            get { return mCorrection; }
            set { mCorrection = value; }
        }

        public virtual void MakeACorrection()
        {
            Roi roi = SetNewROI();
            Roi cropRoi = new Roi(CropX, CropY, CropWidth, CropHeight);

            if (mCorrection == 0)
            {
                mHelper.WriteNamedIntParameter(PeteyeHelper.parmCurrentCorrectionIndex, -1);
                mHelper.WriteNamedRoiParameter(PeteyeHelper.parmEyeRegion, roi);
                _correctionRoiStack.Push(cropRoi);

            }
            mCorrection++;

            int correctionThresh = Cfg.GetInt(CONFIG_KEY_PE, mCorrection.ToString(), 70);
            mHelper.WriteNamedIntParameter(PeteyeHelper.parmCorrectionThreshhold, correctionThresh);
            
            UpdateCachedImage();
        }

        public Roi LastCorrectionLocation
        {
            get
            {
                if (_correctionRoiStack.Count == 0)
                    return null;

                return _correctionRoiStack.Peek();
            }

        }

        public virtual Roi UndoLastCorrection()
        {
            if (mCorrection > MinCorrectionValue)
            {
                mCorrection--;
            }
            if (mCorrection == 0)
            {
                int numCorrections = mHelper.ReadNamedIntParameter(PeteyeHelper.parmNumCorrections);
                if (numCorrections > 0)
                {
                    mHelper.WriteNamedBoolParameter(PeteyeHelper.parmRemoveLastCorrection, true);
                    Roi roi = _correctionRoiStack.Pop();
                    CropX = roi.XLoc;
                    CropY = roi.YLoc;
                    CropWidth = roi.Width;
                    CropHeight = roi.Height;
                }
            }
            else
            {
                int correctionThresh = Cfg.GetInt(CONFIG_KEY_PE, mCorrection.ToString(), 70);
                mHelper.WriteNamedIntParameter(PeteyeHelper.parmCorrectionThreshhold, correctionThresh);
            }
            UpdateCachedImage();

            return null;
        }

        public virtual bool UndoAvailable
        {
            get
            {
                bool undoAvailable = false;

                if (_correctionRoiStack != null)
                {
                    undoAvailable = ((_correctionRoiStack.Count > 0) && (mCorrection > 0));
                }
                return undoAvailable;
            }
        }

        public bool MoreAvailable
        {
            get
            {
                bool moreAvailable = mCorrection < mMaxCorrection;
                return moreAvailable;
            }
        }

        public int InitialCropWidth { get { return 32; } }

        //Specializations Of Current Order which is used for Pet Eye Enabling editing
        public double CropWidth
        {
            get { return mCropWidth; }
            set
            {
                if (mCropWidth != value)
                {
                    mCropWidth = value;
                    CropRectChanged();
                }
            }
        }
        public double CropHeight
        {
            get { return mCropHeight; }
            set
            {
                if (mCropHeight != value)
                {
                    mCropHeight = value;
                    CropRectChanged();
                }
            }
        }
        public double CropX
        {
            get { return mCropX; }
            set
            {
                if (mCropX != value)
                {
                    mCropX = value;
                    CropRectChanged();
                }
            }
        }
        public double CropY
        {
            get { return mCropY; }
            set
            {
                if (mCropY != value)
                {
                    mCropY = value;
                    CropRectChanged();
                }
            }
        }

        public override void HandlePrevious()
        {
            EndEditing(false);
            DisposeCachedImage();                   
            base.HandlePrevious();
        }

                /// <summary>
        /// Method called when the previous button is pressed.  Assures proper order of actions.
        /// This method is the same as HandlePrevious() for this class and is present so the controller
        /// can treat this method as a sibling of HandleAction() and HandlePrevious().
        /// </summary>
        /// <returns>True for a hard reset</returns>
        public override bool HandleStartOver()
        {
            EndEditing(false);
            DisposeCachedImage();
            return base.HandleStartOver();
        }


        /// <summary>
        /// Method called to handle the "DONE" action for this editor.  Assures proper sehquencing of actions.
        /// </summary>
        public override void HandleAction()
        {
            EndEditing(true);
            DisposeCachedImage();
            base.HandleAction();
        }
        
        /// <summary>
        /// This method starts a pet eye edit using the Velneto.PM.PetEye dll via
        /// the mHelper variable
        /// </summary>
        public virtual void BeginEditing()
        {
            mImage = GetCurrentImage();
            mHelper = (BaseUserEditHelper)mImage.BeginEdit2(EditNames.PetEyeName, EditNames.CreativeComposeName + "," + EditNames.TextName);
            mImage.AddEdit(EditNames.PetEyeName);
            _correctionRoiStack = new Stack<Roi>();
            mCorrection = 0;
            mMaxCorrection = 10;
            mMinCorrection = 0;

            CacheImage();
        }
        /// <summary>
        /// This method ends the pet eye edit.  If the commit parameter is set to
        /// true then the edits will be committed to the image, if it is false
        /// they will be rolled back
        /// </summary>
        /// <param name="commit">Flag for whether or not to commit the edits(True is commit, False is roll back)</param>
        public virtual void EndEditing(bool commit)
        {
            if (commit)
            {
                mImage.EndEdit(true);
            }
            else
            {
                mImage.EndEdit(false);
            }
            mImage = null;
            mHelper = null;
        }

        public virtual void HandleRenderError()
        {
            HandlePrevious(); // get out of the mess we've made as gracefully as possible
        }
        
        /// <summary>
        /// This function basically acts as a conversion fromt he ROI on the current3 displayed zoom
        /// to a globally acceptable ROI that can then be used to make edits to the ACT image
        /// using the PET EYE pipeline.
        /// </summary>
        /// <returns>The Pet Eye Compatible ROI</returns>
        protected Roi SetNewROI()
        {
            IImageDataSupplier ids = (IImageDataSupplier)mImage;
            Orientation orientation = ids.Orientation;
            Roi loadRoi = ids.RegionOfInterest;
            Roi roi = new Roi(CropX, CropY, CropWidth, CropHeight);
            Roi newRoi = new Roi();
            if ((orientation == Orientation.REORIENT_ROTATED_90) ||
                (orientation == Orientation.REORIENT_ROTATED_180) ||
                (orientation == Orientation.REORIENT_ROTATED_270))
            {
                if (orientation == Orientation.REORIENT_ROTATED_90)
                {
                    roi.XLoc = loadRoi.YLoc + (CropY * loadRoi.Height);
                    roi.YLoc = (1.0 - loadRoi.XLoc) - ((CropX + CropWidth) * loadRoi.Width);
                    roi.Width = CropHeight * loadRoi.Height;
                    roi.Height = CropWidth * loadRoi.Width;
                }
                else if (orientation == Orientation.REORIENT_ROTATED_180)
                {
                    double diff = loadRoi.Width - ((CropX + CropWidth) * loadRoi.Width);
                    roi.XLoc = loadRoi.XLoc + diff;
                    diff = loadRoi.Height - ((CropY + CropHeight) * loadRoi.Height);
                    roi.YLoc = loadRoi.YLoc + diff;
                    roi.Width = CropWidth * loadRoi.Width;
                    roi.Height = CropHeight * loadRoi.Height;
                    roi.XLoc += (1.0 - loadRoi.Width) - (2 * loadRoi.XLoc);
                    roi.YLoc += (1.0 - loadRoi.Height) - (2 * loadRoi.YLoc);

                    if (roi.XLoc > 1.0)
                    {
                        roi.XLoc -= 1.0;
                    }

                    if (roi.YLoc > 1.0)
                    {
                        roi.YLoc -= 1.0;
                    }
                 
                    roi.XLoc -= 0.00000001;
                    roi.YLoc -= 0.00000001;
                    if (roi.XLoc < 0.0)
                    {
                        roi.XLoc = (roi.XLoc * -1);
                    }
                    if (roi.YLoc < 0.0)
                    {
                        roi.YLoc = (roi.YLoc * -1);
                    }
                }
                else
                {
                    roi.XLoc = (1.0 - loadRoi.YLoc) - ((CropY + CropHeight) * loadRoi.Height);
                    roi.YLoc = loadRoi.XLoc + (CropX * loadRoi.Width);
                    roi.Width = CropHeight * loadRoi.Height;
                    roi.Height = CropWidth * loadRoi.Width;
                }
                loadRoi.XLoc = 0.0;
                loadRoi.YLoc = 0.0;
                loadRoi.Width = 1.0;
                loadRoi.Height = 1.0;

            }
            newRoi.XLoc = loadRoi.XLoc + (roi.XLoc * loadRoi.Width);
            newRoi.YLoc = loadRoi.YLoc + (roi.YLoc * loadRoi.Height);
            newRoi.Width = roi.Width * loadRoi.Width;
            newRoi.Height = roi.Height * loadRoi.Height;
            return newRoi;
        }

        public Image GetCachedImage()
        {
            return _cachedImage;
        }

        protected void CacheImage()
        {

            try
            {
                DisposeCachedImage(); // just checking for re-entry here...
                mRenderError = false;
                IRenderable rend = GetCurrentImage() as IRenderable;
                if(rend == null)
                    throw new Exception("Image data supplier does not implement IRenderable");

                uint smallSize = 0;
                ITransform monitor = null;
                try
                {
                    monitor = rend.GetChain(ColorSpaceNames.Monitor, ImageSize.Screen, null);
                    IMXNOPOPERATIONCTRLLib.IImxTransform monXform = (IMXNOPOPERATIONCTRLLib.IImxTransform)monitor.Xform;
                    int rezCount = monXform.GetNumResolutions(0);
                    for (int rezIndex = 0; rezIndex < rezCount; ++rezIndex)
                    {
                        int rez = monXform.GetHorzResolution(0, rezIndex);
                        if (smallSize < rez)
                        {
                            smallSize = (uint)rez;
                        }
                        rez = monXform.GetVertResolution(0, rezIndex);
                        if (smallSize < rez)
                        {
                            smallSize = (uint)rez;
                        }
                        if (smallSize == 0 || smallSize > 1000) // some of the test ICCs have max resolutions of 16384
                        {
                            smallSize = 1000; // an arbitrary size that's big enough for good display in FormEditPetEye and small enough to be quick
                        }
                    }
                }
                finally
                {
                    if (monitor != null)
                    {
                        monitor.Release();
                        monitor = null;
                    }
                    
                }

                // Render pet eye's view of image without graphics or text
                RenderRequest rqst = new RenderRequest("FormEditPetEyeController", rend, null, smallSize, ImageSize.Screen);
                rqst.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
                mRenderError = !RenderThread.Queue.AddAndWait(rqst, out _cachedImage);
            }
            catch (Exception eUnused)
            {
                String sT = eUnused.ToString();
                mRenderError = true;
            }
            if (mRenderError == true && _cachedImage != null)
            {
                try
                { _cachedImage.Dispose(); }
                catch { }
                _cachedImage = null;
            }
        }

        /// <summary>
        /// This function is used to update the displayed version of the image once
        /// a correction has been made or if the crop rect has changed.  The area 
        /// covered will be generally bigger then the crop rect to avoid artifacts.
        /// </summary>
        protected void UpdateCachedImage()
        {
            Graphics g = null;
            try
            {
                mRenderError = false;
                Roi roi = new Roi(CropX, CropY, CropWidth, CropHeight);
                int height = _cachedImage.Height;
                int width = _cachedImage.Width;
                double dblHeight = height * roi.Height;
                double dblWidth = width * roi.Width;
                int intHeight = (int)dblHeight;
                int intWidth = (int)dblWidth;
                if (intHeight < dblHeight)
                {
                    if (intHeight == height)
                    {
                        roi.Height = 1.0;
                    }
                    else
                    {
                        ++intHeight;
                        roi.Height = (double)intHeight / height;
                    }
                }
                if (intWidth < dblWidth)
                {
                    if (intWidth == width)
                    {
                        roi.Width = 1.0;
                    }
                    else
                    {
                        ++intWidth;
                        roi.Width = (double)intWidth / width;
                    }
                }
                double dblX = width * roi.XLoc;
                double dblY = height * roi.YLoc;
                int intX =  (int)dblX;
                int intY = (int)dblY;
                if (intX < 0)
                {
                    intX = 0;
                }
                else if ((intX + intWidth) > width)
                {
                    intX = width - intWidth;
                }
                if (intY < 0)
                {
                    intY = 0;
                }
                else if ((intY + intHeight) > height)
                {
                    intY = height - intHeight;
                }
                roi.XLoc = (double)intX / width;
                roi.YLoc = (double)intY / height;
                IRenderable rend = GetCurrentImage() as IRenderable;
                if (rend == null)
                    throw new Exception("Image data supplier does not implement IRenderable");

                // get (create if necessary) the image associated with the given property key
                uint rezNeeded = (uint)intWidth;
                if (intHeight > intWidth)
                    rezNeeded = (uint)intHeight;
                RenderRequest rqst = new RenderRequest("FormEditPetEyeController", rend, null, rezNeeded, ImageSize.Screen, roi);
                rqst.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
                Image newImage = null;
                mRenderError = !RenderThread.Queue.AddAndWait(rqst, out newImage);
                if (!mRenderError)
                {   
                    g = Graphics.FromImage(_cachedImage);
                    g.DrawImage(newImage, intX, intY, newImage.Width, newImage.Height);
                    newImage.Dispose();
                }
            }
            catch (Exception eUnused)
            {
                String sT = eUnused.Message;
                mRenderError = true;
            }
            finally
            {
                if (g != null)
                {
                    try
                    {
                        g.Dispose();
                    }
                    catch { }
                    g = null;
                }
            }
        }
        
        private void DisposeCachedImage()
        {
            if (_cachedImage != null)
            {
                try
                { _cachedImage.Dispose(); }
                catch { }
                _cachedImage = null;
            }
        }
		#endregion // Methods
	}
	#endregion // Class FormEditPetEyeController
}
