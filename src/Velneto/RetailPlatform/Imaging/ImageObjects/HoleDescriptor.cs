using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using EPXCROPCALCULATORLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Describes a hole into which we will fit assets with an id of ID.
    /// </summary>
    /// <remarks>
    /// A hole typically describes space in a composition where an input (in image format) is fit during layout.
    /// For example, on a greeting card front, there is one hole that hold the input image.
    /// On a calendar, there are 12 holes, one for each month.  Each hole is described by a HoleDescriptor object.
    /// 
    /// An IProductCompoundInput object hold one or more images or text for a print job. It can be: ProductImageRefAsset, ProductEdits,
    /// or ProductCompoundInput.
    /// 
    /// Each image or text asset has an ID, and that Id corresponds to the Id of one of the HoleDescriptors in the composition.
    /// 
    /// There can be multiple assets but only one asset will be fit to a normal hole.  On calendars with a calendar grid hole, all input assets are meant to
    /// be fit into the grid.
    /// 
    /// </remarks>
    [Serializable]
    public class HoleDescriptor : HoleDescriptorBase, IHoleDescriptor, IHoleDescriptorBase, IConvertToROXObject, ILoadFromROXObject<ROX.HoleDescriptor>
    {
        private Roi mInputNonNormalizedRoi = null;
      
        private ObjRef<IProductCompoundInput> mInput = null;

        private static double? mMaxImageLossFromCroppingAllowedForPreDefinedHoles = null;

        private bool mEnableChangeHoleRoiCropPerThreshold = false;

        #region Constructors

        /// <summary>
        /// Create a HoleDescriptor object
        /// </summary>
        /// <param name="holeType">HoleTypeEnum.CalendarGridHole, ImageHole or TextBoxHole</param>
        /// <param name="inputNonNormalizedRoi">the roi</param>
        public HoleDescriptor(HoleTypeEnum holeType, Roi inputNonNormalizedRoi)
            : this(holeType, null, inputNonNormalizedRoi, (ITextBoxRois[])null, 0.0, false, false, false, false)
        {
        }

        /// <summary>
        /// Create hole descriptor
        /// </summary>
        /// <param name="inputNonNormalizedRoi"></param>
        /// <param name="captionsNonNormalizedRois"></param>
        public HoleDescriptor(Roi inputNonNormalizedRoi, ITextBoxRois[] captionsNonNormalizedRois)
            : this (HoleTypeEnum.ImageHole, null, inputNonNormalizedRoi, captionsNonNormalizedRois, 0.0, false, false, false, false)
        {
        }

        /// <summary>
        /// Create a HoleDescriptor object
        /// </summary>
        /// <param name="holeType">HoleTypeEnum.CalendarGridHole, ImageHole or TextBoxHole</param>
        /// <param name="input">For an ImageHole, the input has to be ProductEdits (which has an image) or ProductCompoundInput (which has one element that has an image).
        ///  For a TextBoxHole, the input has to be Text or a ProductCompoundInput that has one element of Text type.  Null is also accepted.</param>
        /// <param name="inputNonNormalizedRoi"></param>
        /// <param name="captionsNonNormalizedRois"></param>
        /// <param name="rotationAngle"></param>
        /// <param name="clientSetTheRotationAngle"></param>
        /// <param name="enableDefaultCrop"></param>
        /// <param name="autoReorient"></param>
        /// <param name="bEnableChangeHoleRoiCropPerThreshold"></param>
        public HoleDescriptor(HoleTypeEnum holeType, IProductCompoundInput input, Roi inputNonNormalizedRoi, ITextBoxRois[] captionsNonNormalizedRois = null, double rotationAngle = 0.0, bool clientSetTheRotationAngle = false, bool enableDefaultCrop = false, bool autoReorient = false, bool bEnableChangeHoleRoiCropPerThreshold = false)
            : base(rotationAngle, clientSetTheRotationAngle)
        {
            if (inputNonNormalizedRoi == null)
            {
                throw new ArgumentNullException("inputNonNormalizedRoi");
            }

            if (captionsNonNormalizedRois != null && captionsNonNormalizedRois.Length > 0 && holeType != HoleTypeEnum.ImageHole)
            {
                throw new ArgumentException("captions can only be supplied for hole of type ImageHole");
            }

            this.EnableChangeHoleRoiPerCropThreshold = bEnableChangeHoleRoiCropPerThreshold;
            this.EnableDefaultCrop = enableDefaultCrop;
            this.InputNonNormalizedRoi = inputNonNormalizedRoi;
            this.CaptionsNonNormalizedRois = captionsNonNormalizedRois;
            this.AutoReorient = autoReorient;
            this.Input = input;
            if (input != null && holeType != HoleTypeEnum.CalendarGridHole) //Don't change from calendar grid hole with a calendar grid child cell hole.
            {
                //At this point, if the input was specified, it has been set in the Input property above.  Use it to cross check the hole type.
                if (input.ProductInputImage == null
                    && input.TextBoxes != null && input.TextBoxes.Count == 1)
                {
                    if (holeType == HoleTypeEnum.Unknown)
                    {
                        holeType = HoleTypeEnum.TextBoxHole;
                    }
                    else if (holeType != HoleTypeEnum.TextBoxHole)
                    {
                        throw new ArgumentException("HoleTypeEnum must be TextBoxHole if the input has no image and a text box collection with one text box");
                    }
                }
                else if (input.ProductInputImage != null)
                {
                    if (holeType == HoleTypeEnum.Unknown)
                    {
                        holeType = HoleTypeEnum.ImageHole;
                    }
                    else if (holeType != HoleTypeEnum.ImageHole)
                    {
                        throw new ArgumentException("HoleTypeEnum must be ImageHole if the input has an image");
                    }
                }
            }

            this.HoleType = holeType;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The input non normalized rendering location, relative to the page, of images or text
        /// modeled by this hole.
        /// This is a non normalized ROI, that is, each of its members are in inches, rather than percents of the 
        /// page width or height.
        /// 
        /// One common scenario is to set this to a non-zero value, and then set another HoleDescriptor property like
        /// the caption rois to a zero roi, and call CalcTextRoisAndDisplayableText to calculate new caption rois.
        ///
        /// Though at minimum only this roi must be specified to calculate caption rois (or to move a hole), it is the clients responsibility to make 
        /// sure that if they supplied caption rois, that they reside within the page, and do not overlap with any hole(s).  This is not 
        /// (at least presently) something a Composition class should worry about.
        /// </summary>
        public Roi InputNonNormalizedRoi
        {
            get
            {
                return this.mInputNonNormalizedRoi;
            }

            set
            {
                if ((object)this.mInputNonNormalizedRoi != (object)value)
                {
                    this.mInputNonNormalizedRoi = value;

                    this.ProcessDefaultCropAndOrPossiblyChangeHoleRoi(this.Input);
                }
            }
        }

        /// <summary>
        /// If the roi is changed due to default crop it is saved here for information.
        /// </summary>
        public RoiStruct? OrigInputNonNormalizedRoi
        {
            get;
            private set;
        }

        /// <summary>
        /// The input rendering locations of the captions over each particular image model of this hole,
        /// relative to the page.
        /// 
        /// This is a non normalized ROI, that is, each of its non relative members are in inches, rather than percents of the 
        /// page width or height.
        ///
        /// Though at minimum only an input hole non normalized roi must be specified to calculate caption rois, it is the clients responsibility to make sure
        /// that if they supplied caption rois, that they reside within the page, and do not overlap with any hole(s).  This is not
        /// (at least presently) something a Composition class should worry about.
        /// </summary>
        public ITextBoxRois[] CaptionsNonNormalizedRois
        {
            get;
            set;
        }

        /// <summary>
        /// Text box rois that combine input hole rois as well as caption hole rois into
        /// a single roi (suitable for calculating caption rois if none have been set yet).
        /// </summary>
        /// <seealso cref="CalcTextRoisAndDisplayableText"/>
        public ITextBoxRois TextBoxInputNonNormalizedRois
        {
            get
            {
                if (this.InputNonNormalizedRoi == null)
                {
                    return null;
                }

                Roi captionRoi = null;

                if (this.Input != null
                    && this.Input.TextBoxes != null
                    && this.Input.TextBoxes.Count == 1)
                {
                    ITextBox captionTextBox = this.Input.TextBoxes[0];
                    captionRoi = new Roi(
                        this.InputNonNormalizedRoi.XLoc + (double)captionTextBox.TextBoxMargin.LeftInInches,
                        this.InputNonNormalizedRoi.YLoc + (double)captionTextBox.TextBoxMargin.TopInInches,
                        this.InputNonNormalizedRoi.Width - (double)captionTextBox.TextBoxMargin.RightInInches - (double)captionTextBox.TextBoxMargin.LeftInInches,
                        this.InputNonNormalizedRoi.Height - (double)captionTextBox.TextBoxMargin.TopInInches - (double)captionTextBox.TextBoxMargin.BottomInInches);
                }
                else
                {
                    captionRoi = new Roi(this.InputNonNormalizedRoi);
                }

                return new TextBoxRois(this.InputNonNormalizedRoi, captionRoi);
            }
        }

        /// <summary>
        /// Gets or sets whether or not the hole cell should be autorotated for landscape mode.  This property was
        /// added to support calendar layout for landscape oriented cells.
        /// </summary>
        public bool AutoReorient
        {
            get;
            set;
        }

        
        /// <summary>
        /// Gets the type of the hole.
        /// </summary>
        public HoleTypeEnum HoleType
        {
            get;
            private set;
        }

        /// <summary>
        /// Flags whether this hole contains an image.
        /// </summary>
        public bool IsForAnImage
        {
            get
            {
                return this.HoleType == HoleTypeEnum.ImageHole;
            }
        }

        /// <summary>
        /// Flags whether this hole contains just text.
        /// </summary>
        public bool IsForATextBox
        {
            get
            {
                return this.HoleType == HoleTypeEnum.TextBoxHole;
            }
        }

        /// <summary>
        /// If the hole is of ImageHole type the input is either ProductCompoundInput which has only one  input with an image (ProductInputImage)
        /// or ProductEdits (which has an image (productImageRefAsset).
        /// If the hole is of type TextBoxHole, the input is either ProductCompoundInput which has only one text box collection with only one text box or
        /// a TextBoxCollection with only one text component.
        /// </summary>
        public IProductCompoundInput Input
        {
            get
            {
                if (this.mInput == null)
                {
                    return null;
                }

                return this.mInput.p;
            }

            set
            {
                //Before changing our input assets, remove any crop edit from the current image
                //that was not applied by the user.
                if (this.mInput != null && this.mInput.p != null
                    && this.mInput.p.InputType == LayoutInputType.ImageInput)
                {
                    IBaseImageEditor imageEditor = this.mInput.p as IBaseImageEditor;
                    if (imageEditor != null && imageEditor.EditIsInChain(EditNames.CropName))
                    {
                        IImageEditHelper imageEditCrop = imageEditor.GetEdit(EditNames.CropName) as IImageEditHelper;
                        if (imageEditCrop != null && !imageEditCrop.UserApplied)
                        {
                            imageEditor.DeleteEdit(EditNames.CropName);
                        }
                    }
                }

                this.mInput = (null != value) ? new ObjRef<IProductCompoundInput>(value) : null;

                //The hole type may not be set at all yet, or it may not match the input's contents.
                //Try to fix the discrepancy here.
                if (this.mInput != null)
                {
                    //A calendar grid hole keeps its type regardless of its input.
                    if (this.HoleType != HoleTypeEnum.CalendarGridHole)
                    {
                        if (this.HoleType == HoleTypeEnum.Unknown)
                        {
                            if (this.mInput.p.ProductInputImage != null)
                            {
                                this.HoleType = HoleTypeEnum.ImageHole;
                            }
                            else if (this.mInput.p.TextBoxes != null && this.mInput.p.TextBoxes.Count == 1)
                            {
                                this.HoleType = HoleTypeEnum.TextBoxHole;
                            }

                        }
                        else
                        {
                            if (this.HoleType != HoleTypeEnum.ImageHole && this.mInput.p.ProductInputImage != null)
                            {
                                this.HoleType = HoleTypeEnum.ImageHole;
                            }
                            else if (this.HoleType != HoleTypeEnum.TextBoxHole && this.mInput.p.ProductInputImage == null
                                && mInput.p.TextBoxes != null && mInput.p.TextBoxes.Count == 1)
                            {
                                this.HoleType = HoleTypeEnum.TextBoxHole;
                            }
                        }
                    }

                    ProcessDefaultCropAndOrPossiblyChangeHoleRoi(this.mInput.p);
                }
                else
                {
                    //If we are told to change our input to null, restore the original roi of the hole's dimensions if we applied default crop.
                    if (this.OrigInputNonNormalizedRoi != null)
                    {
                        if (!mInputNonNormalizedRoi.Equals(this.OrigInputNonNormalizedRoi.Value.Roi))
                        {
                            mInputNonNormalizedRoi = new Roi(this.OrigInputNonNormalizedRoi.Value.Roi);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies max tolerance value of image loss under cropping with its predefined loaded roi in order to allow
        /// Client's set roi (i.e. size.xml) override it without applying crop resizing.
        /// </summary>
        private static double MaxImageLossFromCroppingAllowedForPreDefinedHoles
        {
            get
            {
                if (mMaxImageLossFromCroppingAllowedForPreDefinedHoles == null)
                {
                    mMaxImageLossFromCroppingAllowedForPreDefinedHoles = Cfg.GetDouble("DefaultCrop", "MaxImageLossFromCroppingAllowedForPreDefinedHoles", 0.22);
                }
                return mMaxImageLossFromCroppingAllowedForPreDefinedHoles.Value;
            }
        }

        /// <summary>
        /// If this hole type is an image hole with text input assets, sets CaptionsNonNormalizedRois property of this object with 
        /// one TextBoxRois instance per text box and clips the text boxes to them.
        ///
        /// If this hole's type is text, and the hole has a text input asset, clips the text boxes to TextBoxInputNonNormalizedRois.
        /// </summary>
        /// <param name="maxCaptionLineCount">
        /// Allows the calling code to specify a maximum number of lines that will be allowed when wrapping a fragment of text of this text box.
        /// </param>
        /// <param name="enableDropShadows">
        /// Inidcates whether drop shadows are used when placing text over an image.
        /// Shadow calculations could require that the area allocated for a text box be different
        /// on the page than any input.
        /// </param>
        public void CalcTextRoisAndDisplayableText(int? maxCaptionLineCount, bool enableDropShadows)
        {
            if (this.Input == null)
            {
                return;
            }

            if (this.IsForAnImage)
            {
                if (this.Input.ProductInputImage == null)
                {
                    throw new Exception("This hole is supposed to be for an image, but the input it has does not nave a ProductInputImage!");
                }


                if (this.Input.TextBoxes != null)
                {
                    double shadowSize = enableDropShadows ? SimpleCTSWriter.Image.VisibleDefaultShadowSizeRight : 0.0;
                    double additionalRightEdgeSpacing = 0.0;
                    double additionalBottomEdgeSpacing = 0.0;

                    if (this.Input.TextBoxes.Count > 0)
                    {
                        if (enableDropShadows && SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                        {
                            int shadowDirection = SimpleCTSWriter.Image.DefaultShadowDirection;
                            double shadowOffset = SimpleCTSWriter.Image.DefaultShadowOffset;
                            double shadowBlurRadius = SimpleCTSWriter.Image.DefaultShadowBlurRadius;

                            double shadowRad = (((double)shadowDirection) * Math.PI) / 180.0;
                            //If shadow is going to be added on to an image, in a direction other than down, we will need more right or bottom space.
                            additionalRightEdgeSpacing = (shadowOffset * Math.Abs(Math.Cos(shadowRad))) + shadowBlurRadius;
                            additionalBottomEdgeSpacing = (shadowOffset * Math.Abs(Math.Sin(shadowRad))) + shadowBlurRadius;
                        }
                    }

                    this.CaptionsNonNormalizedRois = new TextBoxRois[this.Input.TextBoxes.Count];
                    for (int lcv = 0; lcv < this.Input.TextBoxes.Count; lcv++)
                    {
                        ITextBox currTextBox = this.Input.TextBoxes[lcv];

                        double zoneTextHeight = ((TextBoxRP)currTextBox).GetOuterHeightInInches(
                            maxCaptionLineCount,
                            false,
                            this.InputNonNormalizedRoi.Width + shadowSize,
                            0.0);

                        Roi zoneRoi = null;
                        if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                        {
                            zoneRoi = new Roi
                            (
                                this.InputNonNormalizedRoi.XLoc,
                                this.InputNonNormalizedRoi.YLoc + this.InputNonNormalizedRoi.Height + additionalBottomEdgeSpacing + currTextBox.DockingEdgeGapInInches.Value,
                                this.InputNonNormalizedRoi.Width + additionalRightEdgeSpacing,
                                zoneTextHeight
                            );
                        }
                        else
                        {
                            zoneRoi = new Roi
                            (
                                this.InputNonNormalizedRoi.XLoc,
                                this.InputNonNormalizedRoi.YLoc + this.InputNonNormalizedRoi.Height + shadowSize + currTextBox.DockingEdgeGapInInches.Value,
                                this.InputNonNormalizedRoi.Width + shadowSize,
                                zoneTextHeight
                            );
                        }

                        double txtBoxXLoc = zoneRoi.XLoc + (double)currTextBox.TextBoxMargin.LeftInInches;
                        double txtBoxWidth = zoneRoi.Width - ((double)currTextBox.TextBoxMargin.LeftInInches + (double)currTextBox.TextBoxMargin.RightInInches);
                        double txtBoxYLoc = zoneRoi.YLoc + (double)currTextBox.TextBoxMargin.TopInInches;
                        double txtBoxHeight = zoneRoi.Height - ((double)currTextBox.TextBoxMargin.TopInInches + (double)currTextBox.TextBoxMargin.BottomInInches);

                        this.CaptionsNonNormalizedRois[lcv] = new TextBoxRois(zoneRoi, new Roi(txtBoxXLoc, txtBoxYLoc, txtBoxWidth, txtBoxHeight));
                    }

                    this.Input.TextBoxes.ClipTextBoxes(this.CaptionsNonNormalizedRois, true);
                }
            }
            else
            {
                //this hole is for a text box
                if (this.Input.ProductInputImage != null)
                {
                    throw new Exception("This hole is supposed to be for text, but the input has a ProductInputImage!");
                }

                if (this.Input.TextBoxes == null || this.Input.TextBoxes.Count == 0)
                {
                    return;
                }

                this.Input.TextBoxes.ClipTextBoxes(new ITextBoxRois[] { 
                            this.TextBoxInputNonNormalizedRois },
                            true // ignore text settings when clipping because textbox are associated with a hole
                            );
            }
        }

        /// <summary>
        /// A flag that indicates whether the hole roi is to be changed consistent with
        /// the crop of the image.
        /// </summary>
        public bool EnableChangeHoleRoiPerCropThreshold
        {
            get
            {
                return this.mEnableChangeHoleRoiCropPerThreshold;
            }
            private set
            {
                this.mEnableChangeHoleRoiCropPerThreshold = value;
            }
        }

        [NonSerialized]
        private IEpxCropCalculator5 mCropCalculator = null;

        private IEpxCropCalculator5 CropCalculator
        {
            get
            {
                if (this.mCropCalculator == null)
                {
                    this.mCropCalculator = new EpxCropCalculatorClass() as IEpxCropCalculator5;
                }

                return this.mCropCalculator;
            }
        }

        public bool EnableDefaultCrop
        {
            get
            {
                return this.mEnableDefaultCrop;
            }
            set
            {
                if (this.mEnableDefaultCrop == value)
                {
                    return;
                }

                this.mEnableDefaultCrop = value;

                this.ProcessDefaultCropAndOrPossiblyChangeHoleRoi(this.Input);
            }
        }
        bool mEnableDefaultCrop;

        private bool ShouldApplyDefaultCrop(IProductCompoundInput input, out bool hasSystemAppliedCrop, out bool hasUserAppliedCrop)
        {
            hasSystemAppliedCrop = false;
            hasUserAppliedCrop = false;
            if (input == null)
            {
                return false;
            }

            if (input.ProductInputImage == null)
            {
                //Default cropping only applies to input assets having images.
                return false;
            }

            IBaseImageEditor imageEditor = input as IBaseImageEditor;
            if (imageEditor == null)
            {
                //To enable default crop locations, also requires an image editing facility.
                return false;
            }

            //We want to honor crop edits that only the user could have performed.
            if (imageEditor.EditIsInChain(EditNames.CropName))
            {
                IImageEditHelper imageEditCrop = imageEditor.GetEdit(EditNames.CropName) as IImageEditHelper;
                if (null == imageEditCrop)
                    return false;

                if (imageEditCrop.UserApplied)
                {
                    hasUserAppliedCrop = true;
                    return false;
                }
                else
                {
                    hasSystemAppliedCrop = true;
                }
            }

            return this.EnableDefaultCrop;

        }

        /// <summary>
        /// Check if default crop should be applied (Calls ShouldApplyDefaultCrop) and if yes, applies it and possibly
        /// changes the hole roi per the default crop.
        /// </summary>
        /// <param name="input">The input set of the hole.</param>
        /// <param name="inputNonNormalizedRoi">If this is specified, default crop is applied to
        /// the this specified hole roi.  Otherwise default crop is applied to the input hole roi member.</param>
        /// <returns>true if default crop was applied</returns>
        private bool ProcessDefaultCropAndOrPossiblyChangeHoleRoi(IProductCompoundInput input, Roi inputNonNormalizedRoi = null)
        {
            bool defaultCropApplied = false;
            bool hasUserAppliedCrop = false;

            try
            {
                //Cancel out any prior default crop work we had done by restoring the hole's original roi.
                if (this.OrigInputNonNormalizedRoi != null)
                {
                    if (!this.mInputNonNormalizedRoi.IsEqual(this.OrigInputNonNormalizedRoi.Value.Roi))//use IsEqual to make sure rounding doesn't cause false negative on equality
                    {
                        this.mInputNonNormalizedRoi = new Roi(this.OrigInputNonNormalizedRoi.Value.Roi);
                    }
                }

                if (inputNonNormalizedRoi == null)
                {
                    inputNonNormalizedRoi = this.mInputNonNormalizedRoi;
                }

                if (input == null)
                {
                    return false;
                }

                if (input.InputType != LayoutInputType.ImageInput)
                {
                    //Text rois are not changed by default cropping.
                    return false;
                }

                IBaseImageEditor imageEditor = input as IBaseImageEditor;
                if (imageEditor == null)
                {
                    //Default cropping requires an image editing facility.
                    return false;
                }

                bool shouldApplyDefaultCrop = this.ShouldApplyDefaultCrop(input, out defaultCropApplied, out hasUserAppliedCrop);
                if (!shouldApplyDefaultCrop)
                {
                    if (defaultCropApplied)
                    {
                        imageEditor.DeleteEdit(EditNames.CropName);
                    }
                    //if we are not applying the crop, but we are calculating whether the image will be too cropped, we should still enter this function
                    if (!this.EnableChangeHoleRoiPerCropThreshold)
                    {
                        return false;
                    }
                }

                double inSlotImagePixelWidth;
                double inSlotImagePixelHeight;

                double holeInputWidthInInches = inputNonNormalizedRoi.Width;
                double holeInputHeightInInches = inputNonNormalizedRoi.Height;

                //Determine the aspect ratio of the image pixel data.
                double imageWidthInPix = imageEditor.ProductInputWidth;
                double imageHeightInPix = imageEditor.ProductInputHeight;

                //We don't want to apply cropping or change the hole roi if any of the default image pixel dimensions are not set.
                if (imageWidthInPix <= 0.0 || imageHeightInPix <= 0.0)
                {
                    return false;
                }

                if (shouldApplyDefaultCrop && !hasUserAppliedCrop)
                {
                    //Calculate the default crop in the "image" coordinate space, ie
                    //with the same aspect ratio as the image, but scaled to the hole non normalized roi size.
                    double defCropLocX = 0.0;
                    double defCropLocY = 0.0;
                    double defCropWidth = 1.0;
                    double defCropHeight = 1.0;

                    if (CropCalculator == null)
                    {
                        return false;
                    }

                    CropCalculator.CalculateDefaultCrop5(
                        imageWidthInPix, // width of the image
                        imageHeightInPix, // height of the image
                        holeInputWidthInInches, // width of the hole after any rotation is applied
                        holeInputHeightInInches, // height of the hole after any rotation is applied
                        0, // no rotation type will be used to calculate the crop.
                        !this.AutoReorient, // bDisableAutoRotation
                        ref defCropLocX, // return value LocationX
                        ref defCropLocY, // return value for LocationY
                        ref defCropWidth, //returned when ratio is within threshold, min values for roi dimentions
                        ref defCropHeight //returned when ratio is within threshold, min values for roi dimentions
                    );

                    //don't crop too much!
                    if (EnableChangeHoleRoiPerCropThreshold)
                    {
                        double areaCropped = 1.0 - defCropWidth * defCropHeight;
                        if (areaCropped >= MaxImageLossFromCroppingAllowedForPreDefinedHoles)
                        {
                            defCropLocX = 0.0;
                            defCropLocY = 0.0;
                            defCropWidth = 1.0;
                            defCropHeight = 1.0;
                        }
                    }

                    imageEditor.RegionOfInterest = new Roi(defCropLocX, defCropLocY, defCropWidth, defCropHeight);

                    defaultCropApplied = true;
                }

                //recheck the default crop - if cropped more than the allowed loss, change the hole roi
                if (EnableChangeHoleRoiPerCropThreshold)
                {
                    Roi cropRoi = imageEditor.RegionOfInterest;
                    inSlotImagePixelWidth = imageWidthInPix * cropRoi.Width;
                    inSlotImagePixelHeight = imageHeightInPix * cropRoi.Height;

                    //For a user applied crop, calculate a crop of the cropped image so we know the cropped area
                    if (hasUserAppliedCrop)
                    {
                        double defCropLocXx = 0.0;
                        double defCropLocYy = 0.0;
                        double defCropWidthh = 1.0;
                        double defCropHeightt = 1.0;

                        if (CropCalculator == null)
                        {
                            return false;
                        }

                        CropCalculator.CalculateDefaultCrop5(
                        inSlotImagePixelWidth, // width of the image
                        inSlotImagePixelHeight, // height of the image
                        holeInputWidthInInches, // width of the hole after any rotation is applied
                        holeInputHeightInInches, // height of the hole after any rotation is applied
                        0, // no rotation type will be used to calculate the crop.
                        !this.AutoReorient, // bDisableAutoRotation
                        ref defCropLocXx, // return value LocationX
                        ref defCropLocYy, // return value for LocationY
                        ref defCropWidthh,
                        ref defCropHeightt
                    );

                        double areaCropped = 1.0 - defCropWidthh * defCropHeightt;
                        if (areaCropped < MaxImageLossFromCroppingAllowedForPreDefinedHoles)
                        {
                            return false;//crop was good enough, the hole stays as it is
                        }
                    }

                    double inSlotImageAspectRatio = inSlotImagePixelHeight != 0.0 ? inSlotImagePixelWidth / inSlotImagePixelHeight : 1.0;

                    //Use the resulting aspect ratio to recalc the best possible hole dimensions.
                    double xLoc;
                    double yLoc;
                    double width;
                    double height;

                    DefaultRoiCalculator.CalculateDefaultRoi(
                        holeInputWidthInInches,
                        holeInputHeightInInches,
                        inSlotImageAspectRatio,
                        out xLoc,
                        out yLoc,
                        out width,
                        out height,
                        false,  //shrink to fit 
                        0.5,   //calcRatio
                        0.5    //calcRatio
                    );

                    if (width == 0.0 || height == 0.0)
                    {
                        throw new Exception("A roi with zero dimensions was calculated when trying to come up with a roi that would show the entire (cropped) image in the hole.");
                    }

                    //The roi locations are returned relative to the hole, so we offset them by the hole's location on the page.
                    //We also want to alter the hole's roi (only) if its dimensions in inches would be different with crop.
                    if (width != mInputNonNormalizedRoi.Width || height != mInputNonNormalizedRoi.Height)
                    {
                        if (this.OrigInputNonNormalizedRoi == null)
                        {
                            this.OrigInputNonNormalizedRoi = new RoiStruct(new Roi(mInputNonNormalizedRoi));
                        }
                        mInputNonNormalizedRoi = new Roi(xLoc + mInputNonNormalizedRoi.XLoc, yLoc + mInputNonNormalizedRoi.YLoc, width, height);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return defaultCropApplied;
        }
        #endregion

        #region Storage Members

        /// <summary>
        /// Gets the input storage key.
        /// </summary>
        public string InputStorageKey
        {
            get
            {
                if (this.mInput == null)
                {
                    return null;
                }

                return this.mInput.ObjId;
            }
        }

        #endregion

        #region IReloadable Members

        /// <summary>
        /// Called by the the reloader (the ObjectStore) when it has determined that the
        /// input should be persisted to storage.
        /// </summary>
        /// <param name="store"></param>
        public void OnSaving(IObjectStore store)
        {
            if (this.mInput != null)
            {
                this.mInput.OnSaving(store);
            }
        }

        /// <summary>
        /// Called by the reloader (the ObjectStore) to indicate that
        /// is has saved the data in this object to storage.
        ///
        /// Notifies the wrapped object, input.
        /// </summary>
        public void OnSaved()
        {
            if (this.mInput != null)
            {
                this.mInput.OnSaved();
            }
        }

        /// <summary>
        /// Called by the the reloader (the ObjectStore) to
        /// let the referrer know that the input should be restored
        /// from storage.
        /// </summary>
        /// <param name="store"></param>
        public void OnLoaded(IObjectStore store)
        {
            if (this.mInput != null)
            {
                this.mInput.OnLoaded(store);
            }
        }
        #endregion

        #region IConvertToROXObject Members
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Succeeded;

            ROX.HoleDescriptor hole = (ROX.HoleDescriptor)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
            if (err != ConversionErrorType.Succeeded)
            {
                return null;
            }

            try
            {
                if (sessionData == null)
                {
                    err = ConversionErrorType.BadInput;
                    return null;
                }

                if (check == null)
                {
                    err = ConversionErrorType.BadInput;
                    return null;
                }

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                switch (this.HoleType)
                {
                    case HoleTypeEnum.CalendarGridHole:
                        hole.HoleType = ROX.HoleTypeEnum.ID0;
                        hole.HoleTypeSpecified = true;
                        break;

                    case HoleTypeEnum.ImageHole:
                        hole.HoleType = ROX.HoleTypeEnum.ID1;
                        hole.HoleTypeSpecified = true;
                        break;

                    case HoleTypeEnum.TextBoxHole:
                        hole.HoleType = ROX.HoleTypeEnum.ID2;
                        hole.HoleTypeSpecified = true;
                        break;
                    case HoleTypeEnum.CalendarGridCellHole:
                        hole.HoleType = ROX.HoleTypeEnum.ID3;
                        hole.HoleTypeSpecified = true;
                        break;
                    case HoleTypeEnum.Unknown:
                        hole.HoleType = ROX.HoleTypeEnum.ID0;
                        hole.HoleTypeSpecified = false;
                        break;
                    default:
                        hole.HoleType = ROX.HoleTypeEnum.ID0;
                        hole.HoleTypeSpecified = false;
                        break;
                }

                hole.InputNonNormalizedRoi = this.InputNonNormalizedRoi == null ? null : this.InputNonNormalizedRoi.ToCSVString();

                if (this.CaptionsNonNormalizedRois != null && this.CaptionsNonNormalizedRois.Length > 0)
                {
                    List<ROX.TextBoxRois> list = new List<ROX.TextBoxRois>();
                    foreach (ITextBoxRois tmp in this.CaptionsNonNormalizedRois)
                    {
                        TextBoxRois item = (TextBoxRois)tmp;
                        ROX.TextBoxRois roxTextBoxRois = item.ConvertToROXObject(order, relatedObj, sessionData, check, out err) as ROX.TextBoxRois;
                        list.Add(roxTextBoxRois);
                    }
                    hole.CaptionsNonNormalizedRois = list.ToArray();
                }
                else
                {
                    hole.CaptionsNonNormalizedRois = null;
                }

                if (this.Input != null && this.Input is IConvertToROXProductCompoundInput)
                {
                    hole.Input = ((IConvertToROXProductCompoundInput)this.Input).ConvertToROXProductCompoundInput(order, relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.Succeeded)
                    {
                        hole.Input = null;
                    }
                }
                else
                {
                    hole.Input = null;
                }

                hole.RotationAngle = this.RotationAngle;
                hole.RotationAngleSpecified = true;

                hole.ClientSetTheRotationAngle = this.ClientSetTheRotationAngle;
                hole.ClientSetTheRotationAngleSpecified = true;

                if (this.AutoReorient)
                {
                    hole.AutoReorient = this.AutoReorient;
                    hole.AutoReorientSpecified = true;
                }

                return hole;
            }
            catch (Exception)
            {
                err = ConversionErrorType.BadInput;
            }

            return null;
        }

        public override void DumpROXLabels()
        {
            if (this.Input != null && this.Input is IConvertToROXProductCompoundInput)
            {
                ((IConvertToROXProductCompoundInput)this.Input).DumpROXLabels();
            }
        }
        #endregion

        #region ILoadFromROXObject Members

        /// <summary>
        /// To see how ConvertToROXObject works on this HoleDescriptor object, review the inline doc on that method.
        /// </summary>
        public override void LoadFromROXObject(ROX.HoleDescriptor obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(obj, order, sessionData, tracker);

            DumpROXLabels();

            if (obj == null)
            {
                throw new NullReferenceException();
            }

            if (obj.HoleTypeSpecified)
            {
                switch (obj.HoleType)
                {
                    case ROX.HoleTypeEnum.ID1:
                        this.HoleType = HoleTypeEnum.ImageHole;
                        break;
                    case ROX.HoleTypeEnum.ID2:
                        this.HoleType = HoleTypeEnum.TextBoxHole;
                        break;
                    case ROX.HoleTypeEnum.ID3:
                        this.HoleType = HoleTypeEnum.CalendarGridCellHole;
                        break;
                    case ROX.HoleTypeEnum.ID0:
                        this.HoleType = HoleTypeEnum.CalendarGridHole;
                        break;
                    default:
                        this.HoleType = HoleTypeEnum.Unknown;
                        break;
                }
            }
            else
            {
                this.HoleType = HoleTypeEnum.Unknown;
            }

            if (string.IsNullOrEmpty(obj.InputNonNormalizedRoi))
            {
                this.InputNonNormalizedRoi = null;
            }
            else
            {
                //We have two standards for printing a roi with comma's between its dimensional values, one has commas, the other doesn't...
                this.InputNonNormalizedRoi = Roi.TryParseCSV(obj.InputNonNormalizedRoi);
                if(this.InputNonNormalizedRoi == null)
                    this.InputNonNormalizedRoi = Roi.TryParse(obj.InputNonNormalizedRoi);
            }

            if (obj.CaptionsNonNormalizedRois != null)
            {
                List<TextBoxRois> list = new List<TextBoxRois>();
                foreach (ROX.TextBoxRois roxBoxRois in obj.CaptionsNonNormalizedRois)
                {
                    TextBoxRois curr = new TextBoxRois(null, null);
                    curr.LoadFromROXObject(roxBoxRois, order, sessionData, tracker);
                    list.Add(curr);
                }
                this.CaptionsNonNormalizedRois = list.ToArray();
            }

            if (obj.Input != null)
            {
                if (obj.Input.ProductInputImage != null && obj.Input.ProductInputImage.ProductEdits != null)
                {
                    ROX.ProductEdits edits = obj.Input.ProductInputImage.ProductEdits.Resolve(sessionData);
                    ProductEdits productEdits = null;
                    if (edits.RetailObject != null)
                    {
                        productEdits = (ProductEdits)edits.RetailObject;
                    }
                    else
                    {
                        //do a deep load
                        productEdits = new ProductEdits();
                        productEdits.LoadFromROXObject(edits, order, sessionData, tracker);
                    }
                    this.Input = productEdits;
                }
                else if (obj.Input.TextBoxCollection != null && obj.Input.TextBoxCollection.TextBoxes != null && obj.Input.TextBoxCollection.TextBoxes.Length > 0)
                {
                    ROX.TextBoxCollection textBoxes = obj.Input.TextBoxCollection.Resolve(sessionData);
                    TextBoxCollection textCollection = new TextBoxCollection();
                    textCollection.LoadFromROXObject(textBoxes, order, sessionData, tracker);
                    this.Input = textCollection;
                }
            }
            else
            {
                this.Input = null;
            }

            if (obj.RotationAngleSpecified)
            {
                RotationAngle = obj.RotationAngle;
            }
            else
            { //conservatively set
                RotationAngle = 0.0;
            }

            if (obj.ClientSetTheRotationAngleSpecified)
            {
                ClientSetTheRotationAngle = obj.ClientSetTheRotationAngle;
            }
            else
            {//conservatively set
                ClientSetTheRotationAngle = false;
            }

            if (obj.AutoReorientSpecified)
            {
                AutoReorient = obj.AutoReorient;
            }
            else
            {
                AutoReorient = false;
            }

            // Calendar cells are set 'unknown' by back office. Since the grid child
            // cell types are not defined in ROX.HoleTypeEnum, use this check to set
            // the hole type correctly.
            if (obj.HoleTypeSpecified &&
                obj.HoleType == ROX.HoleTypeEnum.ID3)
            {
                HoleType = HoleTypeEnum.CalendarGridCellHole;
            }
        }
        #endregion
    }
}
