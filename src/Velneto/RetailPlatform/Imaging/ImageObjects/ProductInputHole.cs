using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using System;
using SimpleCTSImage = Velneto.RetailPlatform.Imaging.Common.SimpleCTSWriter.Image;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Base class that abstracts the IProductInputHole.  This is the clean, normalized, CTS
    /// version of an InputHole.  It ignores dropshadows, rotation, and all that good stuff that
    /// the V2InputHole has to deal with.
    /// It just returns coordinates in inches.
    /// </summary>
    [Serializable]
    public abstract class ProductInputHole : IProductInputHoleInternal, IProductInputHole
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        public ProductInputHole(double pageWidth, double pageHeight)
        {
            if (pageWidth <= 0) throw new ArgumentException("pageWidth must be positive", "pageWidth");
            if (pageHeight <= 0) throw new ArgumentException("pageHeight must be positive", "pageHeight");
            PageWidth = pageWidth;
            PageHeight = pageHeight;
            CanHaveEnabledShadows = CanHaveEnabledBorders = true;
        }

        #endregion Constructors

        #region Private Properties

        private double PageWidth { get; set; }

        private double PageHeight { get; set; }

        #endregion Private Properties

        #region Protected Methods

        /// <summary>
        /// A method to be called on the derived class's constructor before it has finished.
        /// </summary>
        protected void Initialize()
        {
            if (IsForAnImage)
            {
                bool olde = EnableDropShadows;
                bool oldb = EnableBorders;
                try
                {
                    // enable shadows and borders if we are allowed, so we can see whether the hole is big enough to support them
                    EnableDropShadows = true;
                    EnableBorders = true;

                    double w = ImageNonNormalizedRoi.Width;
                    double h = ImageNonNormalizedRoi.Height;

                    double borderShadowThreshold = Cfg.GetDouble("ProductInputHole"
                        , "BorderShadowForceDisabledThreshold", 0.1);
                    CanHaveEnabledShadows = CanHaveEnabledBorders = true;  // Temporarily
                    bool sizeSmallerThanThreshold = w > borderShadowThreshold && h > borderShadowThreshold;
                    EnableBorders = EnableDropShadows = sizeSmallerThanThreshold;
                    CanHaveEnabledShadows = sizeSmallerThanThreshold;
                    CanHaveEnabledBorders = sizeSmallerThanThreshold;
                }
                finally
                {
                    // set back the original values, in case the above logic envalided them in any way
                    EnableDropShadows = olde;
                    EnableBorders = oldb;
                }
            }
        }

        #endregion Protected Methods

        #region IProductInputHole Implementation

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public virtual Roi InputNormalizedRoi
        {
            get
            {
                var roi = InputNonNormalizedRoi;
                return new Roi(roi.XLoc / PageWidth
                    , roi.YLoc / PageHeight
                    , roi.Width / PageWidth
                    , roi.Height / PageHeight);
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public virtual Roi InputNonNormalizedRoi
        {
            get
            {
                if (IsForAnImage) return ImageWithBorderNonNormalizedRoi;
                if (IsForATextBlock) return TextBlockNonNormalizedRois.OuterRoi;
                throw new Exception(String.Format("ProductInputHole does not know what to return for InputNonNormalizedRoi for hole of type {0}", GetType().Name));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public Roi ImageNormalizedRoi
        {
            get
            {
                var roi = ImageNonNormalizedRoi;
                return new Roi(roi.XLoc / PageWidth
                    , roi.YLoc / PageHeight
                    , roi.Width / PageWidth
                    , roi.Height / PageHeight);
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public Roi ImageWithBorderNormalizedRoi
        {
            get
            {
                var roi = ImageWithBorderNonNormalizedRoi;
                return new Roi(roi.XLoc / PageWidth
                    , roi.YLoc / PageHeight
                    , roi.Width / PageWidth
                    , roi.Height / PageHeight);
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public Roi ImageWithShadowNormalizedRoi
        {
            get
            {
                var roi = ImageWithShadowNonNormalizedRoi;
                return new Roi(roi.XLoc / PageWidth
                    , roi.YLoc / PageHeight
                    , roi.Width / PageWidth
                    , roi.Height / PageHeight);
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public ITextBoxRois TextBlockNormalizedRois
        {
            get
            {
                var troi = TextBlockNonNormalizedRois;

                if (troi == null) return null;

                var part0Roi = troi.OuterRoi;
                var part1Roi = troi.InnerRoi;

                var newPart0Roi = new Roi(part0Roi.XLoc / PageWidth
                    , part0Roi.YLoc / PageHeight
                    , part0Roi.Width / PageWidth
                    , part0Roi.Height / PageHeight);

                var newPart1Roi = new Roi(part1Roi.XLoc / PageWidth
                    , part1Roi.YLoc / PageHeight
                    , part1Roi.Width / PageWidth
                    , part1Roi.Height / PageHeight);

                var newTRoi = new TextBoxRois(newPart0Roi, newPart1Roi);
                return newTRoi;
            }
        }

        /// <summary>
        /// A non-abstract implementation so the derived classes don't need to implement it.
        /// </summary>
        public ITextBoxRois[] CaptionsNormalizedRois
        {
            get
            {
                var rois = CaptionsNonNormalizedRois;
                var newRois = new ITextBoxRois[rois.Length];
                for (int captionIndex = 0; captionIndex < rois.Length; captionIndex++)
                {
                    var part0Roi = rois[captionIndex].OuterRoi;
                    var part1Roi = rois[captionIndex].InnerRoi;
                    newRois[captionIndex] = new TextBoxRois(new Roi(part0Roi.XLoc / PageWidth
                        , part0Roi.YLoc / PageHeight
                        , part0Roi.Width / PageWidth
                        , part0Roi.Height / PageHeight)
                        , new Roi(part1Roi.XLoc / PageWidth
                            , part1Roi.YLoc / PageHeight
                            , part1Roi.Width / PageWidth
                            , part1Roi.Height / PageHeight));
                }

                return newRois;
            }
        }

        /// <summary>
        /// Gets the TextNormalizedRoi
        /// </summary>
        public ITextBoxRois[] TextNormalizedRoiCollection
        {
            get { return IsForAnImage ? CaptionsNormalizedRois : new[] { TextBlockNormalizedRois }; }
        }
        /// <summary>
        /// Gets the TextNonNormalizedRoi
        /// </summary>
        public ITextBoxRois[] TextNonNormalizedRoiCollection
        {
            get { return IsForAnImage ? CaptionsNonNormalizedRois : new[] { TextBlockNonNormalizedRois }; }
        }
        /// <summary>
        /// Gets whether or not we're for a calendargrid
        /// </summary>
        public bool IsForACalendarGrid { get { return this is IProductInputCalendarGridHole; } }

        /// <summary>
        /// This method can be overriden by hole types to provide more details to the client
        /// so it can route to whatever page is needed.
        /// </summary>
        public virtual bool IsWritableDesignTextBlock
        {
            get { return false; }
        }
        /// <summary>
        /// This private member is used to check if we can have the border and shadow enabled
        /// </summary>
        private bool CanHaveEnabledBorders { get; set; }
        /// <summary>
        /// This private member is used to check if we can have the border and shadow enabled
        /// </summary>
        private bool CanHaveEnabledShadows { get; set; }

        /// <summary>
        /// Auto-populated field to store CTS's rotation angle property
        /// </summary>
        private double mRotationAngle;
        /// <summary>
        /// Auto-populated field to store CTS's rotation angle property
        /// </summary>
        private bool mClientSetTheRotationAngle;
        /// <summary>
        /// RotationAngle gets the rotation angle of the object of the hole
        /// </summary>
        public double RotationAngle
        {
            get { return mRotationAngle; }
            set { mRotationAngle = value; }
        }
        /// <summary>
        /// Did CTS set the rotation angle?
        /// </summary>
        public bool ClientSetTheRotationAngle
        {
            get { return mClientSetTheRotationAngle; }
            set { mClientSetTheRotationAngle = value; }
        }
        /// <summary>
        /// mbEnableDropShadows is the store for the EnableDropShadows property
        /// </summary>
        private Boolean mbEnableDropShadows = true;
        /// <summary>
        /// mbEnableBorders is the store for the EnableBorders propery
        /// </summary>
        private Boolean mbEnableBorders = true;
        /// <summary>
        /// Tells whether to give out drop shadows for this input hole
        /// </summary>
        public Boolean EnableDropShadows
        {
            get { return mbEnableDropShadows; }
            set
            {
                if (CanHaveEnabledShadows)
                    mbEnableDropShadows = value;
            }
        }

        /// <summary>
        /// Tells whether to give out borders for this input hole
        /// </summary>
        public Boolean EnableBorders
        {
            get { return mbEnableBorders; }
            set
            {
                if (CanHaveEnabledBorders)
                    mbEnableBorders = value;
            }
        }
        #endregion IProductInputHole Implementation

        #region Public Properties
        /// <summary>
        /// This function is used to tell whether the text is complete off or not
        /// based on the text box index
        /// </summary>
        /// <param name="tboxIndex">text box index</param>
        /// <returns>whether the text is complete off or not</returns>
        public bool TextIsCompletelyOffThePage(int tboxIndex = 0)
        {
            bool offTheLeftOrRight;
            bool offTheTopOrBottom;

            if (TextNonNormalizedRoiCollection == null || tboxIndex >= TextNonNormalizedRoiCollection.Length || TextNonNormalizedRoiCollection[tboxIndex] == null) return false;

            var troi = TextNonNormalizedRoiCollection[tboxIndex].OuterRoi;

            offTheLeftOrRight = troi.XLoc + troi.Width < 0 || troi.XLoc >= PageWidth;
            offTheTopOrBottom = troi.YLoc + troi.Height < 0 || troi.YLoc >= PageHeight;

            return offTheLeftOrRight || offTheTopOrBottom;
        }
        #endregion
        #region Virtual Methods

        /// <summary>
        /// Called when it is about to be saved to OSF.
        /// </summary>
        /// <param name="store"></param>
        public virtual void OnSaving(Velneto.RetailPlatform.CommonDefs.IObjectStore store)
        {
        }

        /// <summary>
        /// Called, after having been saved. This gives the chance to a derived class to
        /// be restored to its state before the save.
        /// </summary>
        public virtual void OnSaved()
        {
        }

        /// <summary>
        /// Called right after being loaded from OSF. This gives the chance to the derived
        /// class to properly set some of its members.
        /// </summary>
        /// <param name="store"></param>
        public virtual void OnLoaded(Velneto.RetailPlatform.CommonDefs.IObjectStore store)
        {
        }

        /// <summary>
        /// Default implementation of GetEditableInput, which is probably good enough, so the derived
        /// classes don't need to implement it.
        /// </summary>
        /// <param name="background">The background to use in some cases, an int or gif for example</param>
        /// <returns></returns>
        public virtual IEditableLayer2 GetEditableInput(Object background)
        {
            if (Input == null) return null;
            if (IsForAnImage)
                return new EditableImageLayer(this);
            if (IsForATextBlock)
            {
                if (IsWritableDesignTextBlock)
                    return new EditableWritableTextLayer(this);
                return new EditableTextLayer(this, background);
            }

            return null;
        }

        #endregion Virtual Methods

        #region Abstract Methods

        /// <summary>
        /// A Property to get and set the <see cref="IProductCompoundInput"/> for this input hole
        /// </summary>
        public abstract IProductCompoundInput Input { get; set; }

        /// <summary>
        /// A Property to get the Input Storage Key
        /// </summary>
        public abstract string InputStorageKey { get; }

        /// <summary>
        /// A Property to get image non-normalized Roi.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        public abstract Roi ImageNonNormalizedRoi { get; }

        /// <summary>
        /// A Property to get image non-normalized Roi with with border.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        public abstract Roi ImageWithBorderNonNormalizedRoi { get; }

        /// <summary>
        /// A Property to get image non-normalized Roi with with border and shadow.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        public abstract Roi ImageWithShadowNonNormalizedRoi { get; }

        /// <summary>
        /// A Property to get text block outer and inner roi containers.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        public abstract ITextBoxRois TextBlockNonNormalizedRois { get; }

        /// <summary>
        /// A Property to get caption outer and inner roi containers.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        public abstract ITextBoxRois[] CaptionsNonNormalizedRois { get; }

        /// <summary>
        /// A Property to get and set whether the image aspect ratio is fixed.
        /// </summary>
        public abstract bool IsFixedAspectRatio { get; set; }

        /// <summary>
        /// Question about the input hole, is it captionable?
        /// </summary>
        public abstract Boolean Captionable { get; }

        /// <summary>
        /// A Property has generic get only property that tells you whether this hole is for
        /// an image or text. If this is true then generic <see cref="IProductInputHole"/> code 
        /// client code can "cast" the <see cref="IProductInputImageHole"/> object into so it 
        /// can access image specific input hole properties.
        /// </summary>
        public abstract Boolean IsForAnImage { get; }

        /// <summary>
        /// A Property has generic get only property that tells you whether this hole is for
        /// a text block or not. If this is true then generic <see cref="IProductInputHole"/> code 
        /// client code can "cast" the <see cref="IProductInputTextBoxHole"/> object into so it 
        /// can access text specific input hole properties.
        /// </summary>
        public abstract Boolean IsForATextBlock { get; }

        /// <summary>
        /// Create a CTSWriter specific version of the ci. 
        /// This is useful for autoordering.
        /// <note>
        /// If you need to reorganized property of this class, you need to modify its all
        /// usage in PM (because it will be restore back to the same value when this item is
        /// selected from the Design)
        /// </note>
        /// </summary>
        protected virtual SimpleCTSImage CTSImageLayer
        {
            get { return null; }
        }
        #endregion Abstract Methods
    }

    /// <summary>
    /// A base class for the Manual holes, which are holes easily described by a HoleDescriptor
    /// </summary>
    [Serializable]
    public abstract class ProductInputManualHole : ProductInputHole, IProductInputManualHole
    {
        /// <summary>
        /// A constructor. Derived classes should call the HoleDescriptor's overloaded constructor.
        /// They don't need to call this constructor explicitly, they can leave this in the
        /// default (implicit) mode.
        /// </summary>
        /// <param name="holeDescriptor"></param>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        public ProductInputManualHole(IHoleDescriptor holeDescriptor, double pageWidth, double pageHeight)
            : base(pageWidth, pageHeight)
        {
            if (holeDescriptor == null) throw new ArgumentNullException("holeDescriptor");
            HoleDescriptor = holeDescriptor;
            RotationAngle = holeDescriptor.RotationAngle;
            ClientSetTheRotationAngle = holeDescriptor.ClientSetTheRotationAngle;
            Initialize();
        }

        /// <summary>
        /// Get the Hole Descriptor
        /// </summary>
        public IHoleDescriptor HoleDescriptor { get; private set; }

        #region IProductInputHole Implementation

        /// <summary>
        /// A Property to get and set the <see cref="IProductCompoundInput"/> for this input hole
        /// </summary>
        public override IProductCompoundInput Input
        {
            get { return HoleDescriptor.Input; }
            set { HoleDescriptor.Input = value; }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to the HoleDescriptor.
        /// </summary>
        public override string InputStorageKey
        {
            get { return HoleDescriptor.InputStorageKey; }
        }

        /// <summary>
        /// The implementation of this virtual property just delegates to the HoleDescriptor.
        /// </summary>
        protected override SimpleCTSImage CTSImageLayer
        {
            get
            {
                return new SimpleCTSImage(HoleDescriptor.InputNonNormalizedRoi.XLoc,
                    HoleDescriptor.InputNonNormalizedRoi.YLoc,
                    HoleDescriptor.InputNonNormalizedRoi.Width,
                    HoleDescriptor.InputNonNormalizedRoi.Height,
                    EnableBorders,
                    EnableDropShadows)
                {
                    BorderStyleIsOuter = false
                };
            }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to HoleDescriptor.
        /// </summary>
        public override Roi ImageNonNormalizedRoi
        {
            get
            {
                if (SimpleCTSImage.SupportMetaDataForRotationAngleBorderAndShadow)
                    return CTSImageLayer.ImageRoi;
                var w = new Roi(ImageWithBorderNonNormalizedRoi);
                if (EnableBorders)
                {
                    w.XLoc += SimpleCTSImage.DefaultBorderWidth;
                    w.YLoc += SimpleCTSImage.DefaultBorderWidth;
                    w.Width -= (2 * SimpleCTSImage.DefaultBorderWidth);
                    w.Height -= (2 * SimpleCTSImage.DefaultBorderWidth);
                }
                return w;
            }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to HoleDescriptor.
        /// </summary>
        public override Roi ImageWithBorderNonNormalizedRoi
        {
            get
            {
                if (SimpleCTSImage.SupportMetaDataForRotationAngleBorderAndShadow)
                    return CTSImageLayer.ImageWithBorderRoi;
                return HoleDescriptor.InputNonNormalizedRoi;
            }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to HoleDescriptor.
        /// </summary>
        public override Roi ImageWithShadowNonNormalizedRoi
        {
            get
            {
                if (SimpleCTSImage.SupportMetaDataForRotationAngleBorderAndShadow)
                    return CTSImageLayer.ImageWithShadowRoi;
                var w = new Roi(ImageWithBorderNonNormalizedRoi);
                if (EnableDropShadows)
                {
                    w.Width += (SimpleCTSImage.VisibleDefaultShadowSizeRight);
                    w.Height += (SimpleCTSImage.VisibleDefaultShadowSizeBottom);
                }
                return w;
            }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to HoleDescriptor.
        /// </summary>
        public override ITextBoxRois TextBlockNonNormalizedRois
        {
            get { return HoleDescriptor.TextBoxInputNonNormalizedRois; }
        }

        /// <summary>
        /// A non-abstract implementation that delegates to HoleDescriptor.
        /// </summary>
        public override ITextBoxRois[] CaptionsNonNormalizedRois
        {
            get
            {
                var roisFromCI = HoleDescriptor.CaptionsNonNormalizedRois;
                return roisFromCI ?? new ITextBoxRois[] { };
            }
        }

        /// <summary>
        /// A Property has generic get only property that tells you whether this hole is for
        /// an image or text. If this is true then generic <see cref="IProductInputHole"/> code 
        /// client code can "cast" the <see cref="IProductInputImageHole"/> object into so it 
        /// can access image specific input hole properties.
        /// </summary>
        public override Boolean IsForAnImage
        {
            get { return HoleDescriptor.IsForAnImage; }
        }

        /// <summary>
        /// A Property has generic get only property that tells you whether this hole is for
        /// a text block or not. If this is true then generic <see cref="IProductInputHole"/> code 
        /// client code can "cast" the <see cref="IProductInputTextBoxHole"/> object into so it 
        /// can access text specific input hole properties.
        /// </summary>
        public override Boolean IsForATextBlock
        {
            get { return HoleDescriptor.IsForATextBox; }
        }
        #endregion IProductInputHole Implementation

        #region Virtual Methods implementation

        /// <summary>
        /// Called when it is about to be saved to OSF.
        /// </summary>
        /// <param name="store"></param>
        public override void OnSaving(Velneto.RetailPlatform.CommonDefs.IObjectStore store)
        {
            base.OnSaving(store);
            HoleDescriptor.OnSaving(store);
        }

        /// <summary>
        /// Called, after having been saved. This gives the chance to a derived class to
        /// be restored to its state before the save.
        /// </summary>
        public override void OnSaved()
        {
            base.OnSaved();
            HoleDescriptor.OnSaved();
        }

        /// <summary>
        /// Called right after being loaded from OSF. This gives the chance to the derived
        /// class to properly set some of its members.
        /// </summary>
        /// <param name="store"></param>
        public override void OnLoaded(Velneto.RetailPlatform.CommonDefs.IObjectStore store)
        {
            base.OnLoaded(store);
            HoleDescriptor.OnLoaded(store);
        }
        #endregion Virtual Methods implementation
    }

    /// <summary>
    /// A Class for a free form hole.
    /// </summary>
    [Serializable]
    public class ProductInputFFHole : ProductInputManualHole
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="holeDescriptor"></param>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        public ProductInputFFHole(IHoleDescriptor holeDescriptor, double pageWidth, double pageHeight)
            : base(holeDescriptor, pageWidth, pageHeight)
        {
        }

        #region IProductInputHole Implementation

        /// <summary>
        /// Is the hole captionable? (Free Form is different)
        /// </summary>
        public override bool Captionable { get { return HoleDescriptor.IsForAnImage; } }

        /// <summary>
        /// This method gives the chance to the derived class to return a product-specific
        /// IEditableLayer. The default implementation incorporated into ProductInputHole
        /// picks the default EditableImageLayer for an image, or EditableTextLayer for a text
        /// hole. This can be used by products which may want a different behavior (for example
        /// a transparent EditableTextLayer, or an EditableDropShadowLayer.
        /// </summary>
        /// <param name="background">The background to use in some cases, an int or gif for example</param>
        /// <returns></returns>
        public override IEditableLayer2 GetEditableInput(Object background)
        {
            var editableInput = base.GetEditableInput(background);
            if (editableInput is EditableTextLayer)
            {
                ((EditableTextLayer)editableInput).IsMovable = true;
                ((EditableTextLayer)editableInput).IsSizeable = true;
                ((EditableTextLayer)editableInput).IsRotatable = true;
                ((EditableTextLayer)editableInput).RotationAngle = RotationAngle * -1;
            }
            return editableInput;
        }

        /// <summary>
        /// A hole on a free form page never has a fixed aspect ratio.
        /// </summary>
        public override bool IsFixedAspectRatio
        {
            get { return false; }
            set { throw new Exception("IsFixedAspectRatio is not settable on a hole on a free form page"); }
        }

        #endregion IProductInputHole Implementation

        #region Public Methods

        /// <summary>
        /// Sets the HoleDescriptor's InputNonNormalizedRoi.
        /// </summary>
        /// <param name="roi"></param>
        public void SetNonNormalizedInputRoi(Roi roi)
        {
            HoleDescriptor.InputNonNormalizedRoi = roi;
        }
        #endregion Public Methods
    }
}
