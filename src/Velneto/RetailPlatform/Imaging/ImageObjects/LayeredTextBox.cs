using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;

using CTS=Velneto.RetailPlatform.Imaging.Common.CTS;


#if INTERFACE_BATCH_OFFHOST
using IMXRESSELECTOPERATIONCTRLLib = InterfaceBatch.IMXRESSELECTOPERATIONCTRLLib;
#else
using IMXRESSELECTOPERATIONCTRLLib;
#endif

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// LayeredTextBox is a LayeredObject that encapsulates a TextBoxRP 
    /// instance and provides methods and members to manage and access 
    /// the underlying text.
    /// </summary>
    /// <remarks>
    /// A LayeredTextBox can be added directly (as the top layer) to a LayeredBackgroundImage 
    /// or a LayeredBackgroundScene.  A LayeredTextBox whose top layer is a 
    /// LayeredBackgroundScene, must define its XLocation, YLocation, ComposedWidth, 
    /// and ComposedHeight, all relative to the background scene.
    /// </remarks>
    [Serializable()]
    public class LayeredTextBox : LayeredMoveableObject, ILayeredTextBox, ILayeredTextBoxProperties,
        IBaseLayeredText, IConvertToROXObject, IConvertToEditOps, ISetParameter,
        ILoadFromImxTransform, ILoadFromROXObject<ROX.LayeredTextBox>
    {
        // Layer objects that can serve as the background for a LayeredTextBox are:
        // 1) LayeredBackgroundImage
        // 2) LayeredBackgroundScene
        //     - LayeredPhotoBase
        //         - LayeredPhoto
        //         - TintPhoto
        // 3) LayeredBackgroundScene subclasses
        //     - LayeredComposite
        //     - LayeredColor
        //     - LayeredWhiteConversion
        
        /// <summary>
        /// The default textbox caption value, which is the empty string.
        /// </summary>
        private const string DEFAULT_CAPTION = "";
        private const string DEFAULT_FONT = "Arial";
        internal const string COLOR_SEPARATOR = ",";


        //One point = 1/72 of an inch
        //8 point type at 300 DPI = (300 * 1/72) * 8 = 33.33 pixels (This is a minimum)
        private const double PointsPerInch = 72;
        
        // holds state info that indicates whether or not to use a fixed text size
        private bool mbUseFixedTextSize;
        
        // holds state info that returns the last fixed text size (giant pixels) assigned
        private Nullable<float> mFontPointSize;

        /// <summary>
        /// The composed width, i.e. width the text box in the top layer's pixels, in one scan direction (x).
        /// </summary>
        private double mComposedWidth;

        /// <summary>
        /// The composed height, i.e. height the text box in the top layer's pixels, in one scan direction (x).
        /// </summary>
        private double mComposedHeight;

        /// <summary>
        /// Constructor 1: creates a new instance of LayeredTextBox with a default control value, 
        ///	null ITextBox and null normalized ROI for the text box location.
        /// </summary>
        /// <remarks>
        /// <b>Constructor 1: </b>
        /// <para>
        /// This constructor supports the parameterless constructor requirement 
        /// by the XmlSerializer, even though this class is serialized with the
        /// BinaryFormatter.
        /// </para>
        /// </remarks>
        public LayeredTextBox()
            : this(null, null)
        {
        }

        /// <summary>
        /// The TextBoxRP that this LayeredTextBox encapsulates.
        /// </summary>
        private ITextBox mTextBoxRP = new TextBoxRP();

        private bool DoSetTrampData = true;

        /// <summary>
        /// Overloaded constructor: creates a new instance of LayeredTextBox with a null normalized ROI
        ///	for the text box location.
        /// </summary>
        /// <param name="tb">Constructs LayeredTextBox object from the ITextBox interface</param> 
        public LayeredTextBox(ITextBox tb)
            : this(tb, null)
        {
        }


        /// <summary>
        /// Constructs a LayeredTextBox.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the textBox parameter is not null, then the normalizedTextBoxRoi is used to define the 
        /// XLocation, YLocation, ComposedWidth, ComposedHeight of the LayeredTextBox.  These
        /// members are relative to the background layer.
        /// </para>
        /// <para>
        /// If the textBox is null, the default values for XLocation, YLocation, ComposedWidth, ComposedHeight
        /// (as determined by the individual members' Get accessors) will be used.
        /// </para>
        /// <para>
        /// If the normalizedTextBoxRoi parameter is null, the XLocation and YLocation members will 
        /// use their default values.  ComposedWidth and ComposedHeight will use the values from 
        /// the Cfg Executable.config file:
        /// </para>
        /// <para>
        /// [Group: 'LayeredTextBox';  Key: 'ComposedWidth', value: 0.5].
        /// </para>
        /// <para>
        /// [Group: 'LayeredTextBox';  Key: 'ComposedHeight', value: 0.1].
        /// </para>
        /// </remarks>
        /// <param name="tb">
        /// The ITextBox to be encapsulated.
        /// </param>
        /// <param name="normalizedTextBoxRoi">
        /// The ROI, normalized relative to the background source/size of this LayeredTextBox, 
        /// that specifies the location of the text area.  The left and top of this ROI correspond
        /// to the XLocation and YLocation of the LayeredTextBox, and the width and height 
        /// correspond to the ComposedWidth and ComposedHeight of the LayeredTextBox.  
        /// </param>
        public LayeredTextBox(ITextBox tb, Roi normalizedTextBoxRoi)
        {
            // property initializer
            IsMovable = false;
            IsSizeable = false;
            IsRotatable = false;
            
            // state init
            if (tb != null)
            {
                // set the encapsulated text box
                // Note that when the LayeredTextBox is first constructed with a non-null
                // TextBoxRP, the mTextBoxRP may be immediately replaced by
                // the reconstructed TextBoxRP deserialized during the process
                // of constructing the top EffectionParms object during the 
                // LoadFromRequest process.  As a result, this constructor 
                // cannot copy the mTextBoxRP into other member variables.
                mTextBoxRP = tb;

                // set the property variables
                TextCaptionSet = (string.IsNullOrEmpty(mTextBoxRP.Text)) ? false : true;
                mbUseFixedTextSize = (mTextBoxRP.FontPointSizeAsSet != null);
                mFontPointSize = mTextBoxRP.FontPointSizeAsSet;
            }
            else
            {
                TextCaptionSet = false;
            }

            if (normalizedTextBoxRoi != null)
            {
                XLocation = normalizedTextBoxRoi.XLoc;
                YLocation = normalizedTextBoxRoi.YLoc;
                mComposedWidth = normalizedTextBoxRoi.Width;
                mComposedHeight = normalizedTextBoxRoi.Height;
            }
            else
            {
                mComposedWidth = Config.Cfg.GetDouble(ConfigKeyPath, "ComposedWidth", 0.5);
                mComposedHeight = Config.Cfg.GetDouble(ConfigKeyPath, "ComposedHeight", 0.1);
            }

            BgWidthInInches =
                (mComposedWidth != 0) ? WidthInInches / mComposedWidth : WidthInInches;
            BgHeightInInches =
                (mComposedHeight != 0) ? HeightInInches / mComposedHeight : HeightInInches;
        }

        #region ILayeredObject members

        /// <summary>
        /// Implements ILayeredObject interface
        /// </summary>
        public override ILayeredObject Clone()
        {
            LayeredTextBox retValue = new LayeredTextBox();
            CloneMembers(retValue);
            return retValue;
        }

        /// <summary>
        /// implements ILayeredObject interface
        /// </summary>
        public override ILayeredObject WeakClone()
        {
            LayeredTextBox retValue = new LayeredTextBox();
            WeakCloneMembers(retValue);
            return retValue;
        }

        /// <summary>
        /// Called by LoadFromRequest, after OnStartOfLoadFromRequest, when a LayeredTextBox is the topmost object.
        /// Create xform chain
        /// "Source" chain is needed to handle derrived/linked layers on Backside/Frontside
        /// </summary>
        protected override void InitConditionalAttributes(ITransform xform)
        {
            bool shouldRelease = false;
            
            // bail out if we're loading this instance from a serialized IMX chain,
            // such as in an MRAM workflow.  We don't need to initialize the conditional
            // attributes because they're read only, so we'll just set that flag directly.
            if (IsLoadingFromChain)
            {
              mReadOnlyAttributesInitialized = true;
              return;
            }

            // Determine what SourceWidth And Height are. Source can be LayeredBackgroundImage or LayeredBackgroundScene
            mWidth = 0;
            mHeight = 0;

            if (Source != null)
            {
                if (Source is LayeredBackgroundImage)
                {
                    LayeredBackgroundImage source = (LayeredBackgroundImage)Source;
                    mWidth = source.Width;
                    mHeight = source.Height;
                }
                else if (Source is LayeredBackgroundScene)
                {
                    try
                    {
                        //in the Encoder, InitConditionalAttributes is called in preparation to create or 
                        //recreate the preview image. For reconstructed layers in the Encoder,
                        //the source has already been initialized, so there should be no need to force
                        //creation of a new chain to determine the source dimensions, because they are
                        //already available. Therefore, we only create one when necessary.
                        
                        if (xform == null)
                        {
                            shouldRelease = true;
                            xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
                            ((IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform).StatusOK();
                        }
                        
                        IMXRESSELECTOPERATIONCTRLLib.IImxTransform impl = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform;
                        mWidth = impl.GetHorzResolution(0, 0);
                        mHeight = impl.GetVertResolution(0, 0);
                    }
                    finally
                    {
                        if (shouldRelease && xform != null)
                        {
                            xform.Release();
                            xform = null;
                        }
                    }
                }
                else if (Source is ILayeredObject)
                {
                    ILayeredObject source = (ILayeredObject)Source;
                    mWidth = source.SourceWidth;
                    mHeight = source.SourceHeight;
                }
            }
        }

        #endregion  // ILayeredObject members

        #region ILayeredTextBox members

        /// <summary>
        /// The String that serves as the caption of the text box.
        /// </summary>
        public string TextCaption
        {
            get
            {
                // Encoder version.

                // If the TextBox member of EffectionParms is deserialized from the 
                // 1-byte-delimited format, then the "text" parameter may not be in 
                // the effect parms string.  In that situation, the mTextBoxRP.Text
                // property will be null.  Therefore, return empty string, 
                // just as TextBoxRP.RenderableText would.
                if (mTextBoxRP.Text == null)
                {
                    return DEFAULT_CAPTION;
                }
                else
                {
                    return mTextBoxRP.Text;
                }
            }
            set
            {
                mTextBoxRP.Text = value;
                TextCaptionSet = true;
            }
        }

        /// <summary>
        /// True if the TextCaption property has been set.
        /// </summary>
        public bool TextCaptionSet { get; private set; }

		/// <summary>
		/// The Color used to color the literalized text.
		/// </summary>
		public Color TextColor
		{
			get { return mTextBoxRP.TextColor.Value;}
			set { mTextBoxRP.TextColor = value;}
		}

        /// <summary>
        /// The System.Drawing.Font name of the font used to literalize the text.
        /// </summary>
        public string TextFontName
        {
            get { return mTextBoxRP.FontName; }
            set
            {
                if (string.Compare(mTextBoxRP.FontName, value, true) != 0)
                {
                    mTextBoxRP.FontName = (value != null ? value : DEFAULT_FONT);

                    // Update the font point size if flagged to do so
                    if (UseFixedTextSize)
                    {
                        if (this.TextBoxRP.MaxFontSizeForHeight < FontPointSize)
                        {
                            // use the max size possible before clipping occurs
                            mFontPointSize = this.TextBoxRP.MaxFontSizeForHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True indicates bold, else false.
        /// </summary>
        public bool TextIsBold
        {
            get { return mTextBoxRP.FontStyleBold.Value; }
            set
            {
                if (mTextBoxRP.FontStyleBold.Value != value)
                {
                    mTextBoxRP.FontStyleBold = value;
                }
            }
        }

        /// <summary>
        /// True indicates italic, else false.
        /// </summary>
        public bool TextIsItalic
        {
            get { return mTextBoxRP.FontStyleItalic.Value; }
            set
            {
                if (mTextBoxRP.FontStyleItalic.Value != value)
                {
                    mTextBoxRP.FontStyleItalic = value;
                }
            }
        }

        /// <summary>
        /// True indicates underline, else false.
        /// </summary>
        public bool TextIsUnderline
        {
            get { return mTextBoxRP.FontStyleUnderscore.Value; }
            set
            {
                if(mTextBoxRP.FontStyleUnderscore.Value != value)
                {
                    mTextBoxRP.FontStyleUnderscore = value;
                }
            }
        }

        /// <summary>
        /// Justification is one of left, center or right.
        /// </summary>
        public TextJustification TextJustification
        {
            get
            {
                return Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxRP.ConvertToCommonTextJustification(
                    mTextBoxRP.Justification.Value);
            }
            set
            {
                TextBoxTextJustification textBoxJustification =
                    Velneto.RetailPlatform.Imaging.ImageObjects.TextBoxRP.ConvertFromCommonTextJustification(value);
                if (mTextBoxRP.Justification.Value != textBoxJustification)
                {
                    mTextBoxRP.Justification = textBoxJustification;
                }
            }
        }

        /// <summary>
        /// The string suggested as default caption.
        /// </summary>
        public string SuggestedTextCaption
        {
            // Identical implementations in Encoder and Kiosk,
            // but can't move to dll since this class is serializable.
            // ITextBox is not serializable.
            get
            {
                return mTextBoxRP.SuggestedText;
            }
        }
        
        /// <summary>
        /// Determines whether or not to use or display sample text.
        /// </summary>
        public bool EnableSuggestedText
        {
            // Identical implementations in Encoder and Kiosk,
            // but can't move to dll since this class is serializable.
            // ITextBox is not serializable.
            get
            {
                return mTextBoxRP.SuggestedTextIsSampleTextOnly;
            }
        }

        /// <summary>
        /// The type of TextBox (Headline or Body)
        /// </summary>
        public TextBoxType TypeOfTextBox
        {
            get
            {
                return this.TextBoxRP.TypeOfTextBox.Value;
            }
            set
            {
                this.TextBoxRP.TypeOfTextBox = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether the TextBox should Add New Lines
        /// </summary>
        public bool ClipShouldAddNewLines
        {
            get
            {
                return this.TextBoxRP.ClipShouldAddNewLines;
            }
            set
            {
                this.TextBoxRP.ClipShouldAddNewLines = value;
            }
        }

        /// <summary>
        /// The caption the user has set, or the suggested string.  
        /// This is the string actually used to generate the text image.
        /// </summary>
        public string DisplayedCaption
        {
            get
            {
                ITextBox tb = this.TextBoxRP; // faster

                if
                (
                    !TextCaptionSet
                    && string.IsNullOrEmpty(TextCaption)
                    && EnableSuggestedText
                    && Visible
                )
                {
                    tb = new TextBoxRP((TextBoxRP)this.TextBoxRP);
                    tb.Text = SuggestedTextCaption;
                }        

                ((ITextBoxLayoutInfo)tb).Clip(); // needed by Encoder, doesn't hurt kiosk
                string s = tb.RenderableText;

                return (s != null) ? s : DEFAULT_CAPTION;
            }
        }

        /// <summary>
        /// indicates whether or not to use a fixed text size for literalization.
        /// </summary>
        public bool UseFixedTextSize
        {
            get { return mbUseFixedTextSize; }
            set
            {
                if (value != mbUseFixedTextSize)
                {
                    mbUseFixedTextSize = value;
                    if (mbUseFixedTextSize)
                    {
                        if (!mFontPointSize.HasValue || (float)mFontPointSize == 0)
                        {
                            mFontPointSize = (FontPointSizeBestFit == null)
                                ? TextBoxRP.FontPointSizeFixedOrMinMaxAvg
                                : FontPointSizeBestFit;
                        }
                        TextBoxRP.FontPointSize = mFontPointSize;
                    }
                    else
                    {
                        mFontPointSize = null;
                        TextBoxRP.FontPointSize = null;
                    }
                }
            }
        }

        /// <summary>
        /// returns the font point size for literalized text being used.
        /// </summary>
        public Nullable<float> FontPointSize
        {
            get { return mFontPointSize; }
            set
            {
                if (mFontPointSize != value)
                {
                    UseFixedTextSize = (value == 0 || value == null) ? false : true;
                    if (UseFixedTextSize)
                    {
                        if ((mFontPointSize != null) || (mFontPointSize > 0))
                        {
                            if (IsSizeable)
                            {
                                mFontPointSize = (float?)((value == null || (float)value <= 0) ? null : value);
                                TextBoxRP.FontPointSize = mFontPointSize;

                                // Let the background layer adjust to the change in character size
                                this.ComposedHeight = Math.Max(ComposedHeight, (double)MinComposedHeight);
                            }
                            else if ((float?)value < TextBoxRP.MaxFontSizeForHeight)  // do adjust
                            {
                                mFontPointSize = (float?)((value == null || (float)value <= 0) ? null : value);
                                TextBoxRP.FontPointSize = mFontPointSize;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// specifies a minimum size for automatic font resizing, not applicable when using fixed size.
        /// </summary>
        public Nullable<float> FontPointSizeMin
        {
            get { return TextBoxRP.FontPointSizeMinAsSet; }
            set { TextBoxRP.FontPointSizeMin = value; }
        }

        /// <summary>
        /// specifies a maximum size for automatic font resizing, not applicable when using fixed size.
        /// </summary>
        public Nullable<float> FontPointSizeMax
        {
            get { return TextBoxRP.FontPointSizeMaxAsSet; }
            set { TextBoxRP.FontPointSizeMax = value; }
        }

        /// <summary>
        /// determines whether or not to wrap the literalized text to make it fit.
        /// </summary>
        public bool WordWrap
        {
            get { return mTextBoxRP.WordWrap.Value; }
            set { mTextBoxRP.WordWrap = value; }
        }

        /// <summary>
        /// Horizontal alignment for the literalized text.
        /// </summary>
        public Nullable<LayeredTextHorizontalAlignment> HorizontalAlignment
        {
            get
            {
                return LayeredText.ConvertFromTextBoxHorizontalAlignment(
                    mTextBoxRP.HorizontalAlignment);
            }
            set
            {
                mTextBoxRP.HorizontalAlignment =
                    LayeredText.ConvertToTextBoxHorizontalAlignment(value);
            }
        }

        /// <summary>
        /// Vertical alignment for the literalized text.
        /// </summary>
        public Nullable<LayeredTextVerticalAlignment> VerticalAlignment
        {
            get
            {
                return LayeredText.ConvertFromTextBoxVerticalAlignment(
                    mTextBoxRP.VerticalAlignment);
            }
            set
            {
                mTextBoxRP.VerticalAlignment =
                    LayeredText.ConvertToTextBoxVerticalAlignment(value);
            }
        }

        /// <summary>
        /// Getting BestFit returns a font size point size that will make the
        /// FontSize fit within the text box WidthInInches and HeightInInches.
        /// Note that this attribute does not change the Font Size.
        /// </summary>
        public Nullable<float> FontPointSizeBestFit
        {
            get
            {
                return (Nullable<float>)(TextBoxRP.FontPointSizeBestFit == null ? (float?)null :
                    Math.Min((float)TextBoxRP.FontPointSizeBestFit, TextBoxRP.MaxFontSizeForHeight));
            }
        }

        /// <summary>
        /// Determines whether this LayeredTextBox is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return mTextBoxRP.Visible.Value;
            }
            set
            {
                mTextBoxRP.Visible = value;
            }
        }

        /// <summary>
        /// Determined whether this LayeredTextBox may be moved.
        /// </summary>
        public bool IsMovable { get; set; }
        
        /// <summary>
        /// Determines whether this LayeredTextBox is Sizeable.
        /// </summary>
        public bool IsSizeable { get; set; }

        /// <summary>
        /// Determines whether this LayeredTextBox may be rotated.
        /// </summary>
        public bool IsRotatable { get; set; }

        /// <summary>
        /// width in inches
        /// </summary>
        public float WidthInInches
        {
            get { return mTextBoxRP.WidthInInches; }
            private set { mTextBoxRP.WidthInInches = value; }
        }

        /// <summary>
        /// height in inches
        /// </summary>
        public float HeightInInches
        {
            get { return mTextBoxRP.HeightInInches; }
            private set { mTextBoxRP.HeightInInches = value; }
        }

        /// <summary/>
        public double BgWidthInInches { get; private set; }

        /// <summary/>
        public double BgHeightInInches { get; private set; }

        /// <summary>
        /// The TextBoxRP that this LayeredTextBox encapsulates.
        /// </summary>
        public ITextBox TextBoxRP
        {
            get
            {
                return mTextBoxRP;
            }
            set
            {
                // Encoder version.
                if (value == null)
                {
                    throw new ArgumentNullException(
                        "LayeredTextBox.TextBoxRP cannot be set to null");
                }
                // set the encapsulated text box
                // Note that when the LayeredTextBox is first constructed with a non-null
                // TextBoxRP, the mTextBoxRP is immediately replaced by the reconstructed 
                // TextBox deserialized during the process of constructing
                // the top EffectionParms object during the LoadFromRequest process.
                // As a result, the constructor none and the ConstructLayerForReconstruction 
                // method cannot copy the mTextBoxRP into other member variables.
                mTextBoxRP = value;
            }
        }
        #endregion

        #region ILayeredObject members

        /// <summary>
        /// Provides the LayeredTextBox with a transform labeled "LayeredTextBox".
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        /// <param name="editExclusions"></param>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            XformNames = new string[] { "LayeredTextBox" };
            base.IdentifyTransforms(xformList, sourceRes, editExclusions);
        }

        /// <summary>
        /// Initializes the DIWCreativeTextCompose transform from this object's 
        /// property values.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            int cnt = xformList.Count;
            for (int i = 0; i < cnt; i++)
            {
                ITransform tranform = xformList.At(i);

                try
                {
                    IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg3 ctc =
                        tranform.Xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg3;
                    if (ctc != null)
                    {
                        ctc.Caption = this.DisplayedCaption;
                        ctc.Red   = (double)TextColor.R;
                        ctc.Green = (double)TextColor.G;
                        ctc.Blue  = (double)TextColor.B;
                        ctc.FontName = TextFontName;
                        ctc.Justification = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification)
                            TextJustification.Value;
                        ctc.Bold = TextIsBold;
                        ctc.Italic = TextIsItalic;
                        ctc.Underline = TextIsUnderline;

                        IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite iekCKEC =
                            tranform.Xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite;
                        if (iekCKEC != null)
                        {
                            iekCKEC.XLocation = XLocation;
                            iekCKEC.YLocation = YLocation;
                            iekCKEC.ComposedWidth = mComposedWidth;
                            iekCKEC.ComposedHeight = mComposedHeight;
                        }

                        if (ctc is IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2)
                        {
                            // there are 2 FontPointSize-type properties:
                            // 1) Fixed font size; this is used for text boxes that
                            //      have a single font size
                            // 2) Min and Max font size; this is used for text boxes that
                            //      have none, one or both specified.

                            // NOTE: check the LayeredTextBox (this) for the required 
                            // behavior, not the TextBoxRP because no copy at the TextBox level 
                            // is maintained, so all assignments will be lost at the BO layer.

                            IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2 impl =
                                ctc as IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2;

                            if (this.UseFixedTextSize && this.FontPointSize != null)
                            { 
                                // fixed size
                                impl.FontSizeMin = (double)this.FontPointSize;
                                impl.FontSizeMax = (double)this.FontPointSize;
                            }
                            
                            // min and max specified by the user; a null for
                            // either value will result in the use of the
                            // default values.
                            // (Note, when UseFixedTextSize = false, it can
                            // get the min and max values from the TextBoxRP)
                            else if (this.FontPointSizeMin != null &&
                                this.FontPointSizeMax != null)
                                                        {
                                impl.FontSizeMin = (double)this.FontPointSizeMin;
                                impl.FontSizeMax = (double)this.FontPointSizeMax;
                            }

                            // set horzAlignment, vertAlignment
                            impl.WordWrap = this.WordWrap;
                            impl.HorzAlignment = (int)LayeredText.ConvertToCTSHorizontalAlignment(
                                this.HorizontalAlignment);
                            impl.VertAlignment = (int)LayeredText.ConvertToCTSVerticalAlignment(
                                this.VerticalAlignment);
                        }

                        if (DoSetTrampData)
                        {
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "SourceWidth", SourceWidth);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "SourceHeight", SourceHeight);
                            // Write thes h/w values as trampData for WriteRot90
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "Width", mWidth);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "Height", mHeight);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "IsMovable", IsMovable);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "IsSizeable", IsSizeable);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "BgWidthInInches", BgWidthInInches);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "BgHeightInInches", BgHeightInInches);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "FontPointSize", FontPointSize);
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "UseFixedTextSize", mbUseFixedTextSize);
                            // Even if both FontPointSizeMin and FontPointSizeMax are null,
                            // indicating that only FontPointSize should be used, save all
                            // possible published values.
                            if (FontPointSize != null ||
                                FontPointSizeMin != null ||
                                FontPointSizeMax != null)
                            {
                                // At least one of the font sizes is specified, so
                                // start by setting the specified value.
                                ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                    "FontIsClientSpecified", true);
                            }
                            else
                            {
                                // There they are all null, so the TextBoxRP.FontSize's
                                // should be used.
                                ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                    "FontIsClientSpecified", false);
                            }
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc).SetTrampData(
                                "TextCaptionSet", TextCaptionSet);

                            // Save the TextBoxRP
                            string roxTextBoxRP = SerializeTextBoxRPtoROX();
                            if (roxTextBoxRP != null)
                            {
                                ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ctc
                                    ).SetTrampData("TextBoxRP", roxTextBoxRP);
                            }
                            else
                            {
                                Log.LogWarn("InitTransforms - the TextBoxRP failed to serialized " +
                                    "successfully. Therefore, the TextBoxRP trampdata could not " +
                                    "be set into the ImxTextRenderComposeAgg.");
                            }
                        }
                    }
                }
                finally
                {
                    tranform.Release();
                    tranform = null;
                }
            }
            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

        /// <summary>
        /// Provides a public summary of the LayeredTextBox, including the summary  
        /// from LayeredMoveableObject.  Called for debugging HOST.
        /// </summary>
        /// <param name="indentCount">indicates how much to indent each new line</param>
        /// <returns>string containing the summary</returns>
        public override string GetSummary(int indentCount)
        {
            StringBuilder textDetails = new StringBuilder();

            textDetails.Append(base.GetSummary(indentCount));

            string indentStr = "";
            if (indentCount > 0)
            {
                indentStr = string.Format(@"{0," + indentCount.ToString() + @"}", "");
            }
            indentStr += @"    ";
            textDetails.Append(indentStr); textDetails.Append("TextCaption = " + TextCaption + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextCaptionSet = " +
                TextCaptionSet.ToString() + "\n");
            string clrStr = TextColor.R + COLOR_SEPARATOR + TextColor.G + COLOR_SEPARATOR + TextColor.B;
            textDetails.Append(indentStr); textDetails.Append("TextColor = " + clrStr + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextFontName = " + TextFontName + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextJustification = " + 
                TextJustification.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextIsBold = " + 
                TextIsBold.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextIsItalic = " + 
                TextIsItalic.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("TextIsUnderline = " + 
                TextIsUnderline.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("SuggestedTextCaption = " + 
                SuggestedTextCaption + "\n");
            textDetails.Append(indentStr); textDetails.Append("EnableSuggestedText = " + 
                EnableSuggestedText.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("Visible = " + 
                Visible.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("TypeOfTextBox = " + 
                TypeOfTextBox.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("ClipShouldAddNewLines = " + 
                ClipShouldAddNewLines.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("UseFixedTextSize = " + 
                UseFixedTextSize.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("FontPointSize = " +
                (FontPointSize != null ? FontPointSize.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("FontPointSizeMin = " +
                (FontPointSizeMin != null ? FontPointSizeMin.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("FontPointSizeMax = " +
                (FontPointSizeMax != null ? FontPointSizeMax.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("FontPointSizeBestFit = " +
                (FontPointSizeBestFit != null ? FontPointSizeBestFit.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("WidthInInches = " +
                WidthInInches.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("HeightInInches = " + 
                HeightInInches.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("WordWrap = " + 
                WordWrap.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("VerticalAlignment = " +
                ((VerticalAlignment != null) ? VerticalAlignment.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("HorizontalAlignment = " +
                ((HorizontalAlignment != null) ? HorizontalAlignment.Value.ToString() : "null") + "\n");
            textDetails.Append(indentStr); textDetails.Append("IsMovable = " + 
                IsMovable.ToString() + "\n");
            textDetails.Append(indentStr); textDetails.Append("IsSizeable = " + 
                IsSizeable.ToString() + "\n");
            return textDetails.ToString();
        }

        #endregion  // ILayeredObject members

        #region IConvertToRoxObject members

        /// <summary>
        /// Converts this object into its representation in the Awxml format's
        /// layered objects definition section.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj">Expects an IEffectList.</param>
        /// <param name="sessionData"></param>
        /// <param name="check">For checking cancellation while working.</param>
        /// <param name="err">LayeredTextBox-specific error codes should be used.</param>
        /// <returns></returns>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj,
            ROX.SessionData sessionData, ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;   // Set the default
            try
            {   // Check for cancellation
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancel;
                    return null;
                }

                // Check that mTextBoxRp is not null
                if (mTextBoxRP == null)
                {
                    err = ConversionErrorType.Failure;
                    return null;
                }

                ROX.LayeredTextBox layeredTextBoxRoxObj = new ROX.LayeredTextBox();

                // Convert the ILayeredObject base portion.
                layeredTextBoxRoxObj.LayeredMoveableObject =
                    (ROX.LayeredMoveableObject)base.ConvertToROXObject(order, relatedObj,
                    sessionData, check, out err);
                if (err != ConversionErrorType.Success)
                {
                    return null;
                }

                // Populate remaining properties.
                layeredTextBoxRoxObj.ComposedWidth = mComposedWidth;
                layeredTextBoxRoxObj.ComposedHeight = mComposedHeight;
                layeredTextBoxRoxObj.TextCaptionSet = TextCaptionSet; // altered by UI
                layeredTextBoxRoxObj.UseFixedTextSize = UseFixedTextSize;
                if (mFontPointSize == null)
                {
                    layeredTextBoxRoxObj.FontPointSizeSpecified = false;
                }
                else
                {
                    layeredTextBoxRoxObj.FontPointSizeSpecified = true;
                    layeredTextBoxRoxObj.FontPointSize = (float)mFontPointSize;
                }
                layeredTextBoxRoxObj.IsMovable = IsMovable;
                layeredTextBoxRoxObj.IsSizeable = IsSizeable;
                layeredTextBoxRoxObj.BgWidthInInches = BgWidthInInches;
                layeredTextBoxRoxObj.BgHeightInInches = BgHeightInInches;

                // Convert references (uses short-circuit conditional code):
                // mTextBoxRP
                // first check for null, else spec null is interpreted as empty object
                if (mTextBoxRP != null
                    && mTextBoxRP is IConvertToROXObject)
                {
                    layeredTextBoxRoxObj.TextBoxRP = (ROX.TextBoxRP)(
                        (IConvertToROXObject)mTextBoxRP).ConvertToROXObject(order,
                        relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.Success)
                    {
                        layeredTextBoxRoxObj.TextBoxRP = null;
                    }
                }
                else
                {
                    layeredTextBoxRoxObj.TextBoxRP = null;
                }
                
                return layeredTextBoxRoxObj;
            }
            catch (Exception exc)
            {
                Log.LogErr("Unexpected exception in LayeredTextBox.ConvertToROXObject: {0}",
                    exc.ToString());
                err = ConversionErrorType.Exception;
            }

            return null;
        }

        /// <summary>
        /// Causes the LayeredTextBox to free all shared references to ROX objects.
        /// </summary>
        /// <remarks>
        /// This method is called after conversion is complete to free up shared referenced
        /// ROX objects. This allows sharing of ROX objects amongst branches of a shopping
        /// cart and eliminates references to objects that may be removed if canceled.
        /// </remarks> 
        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }
        #endregion

        #region ILoadFromRxObject members

        /// <summary>
        /// Imports the values from the supplied roxLayeredObject into this instance.
        /// </summary>
        /// <param name="roxLayeredObject">
        /// Contains the data to import into this instance.
        /// </param>
        /// <param name="order"></param>
        /// <param name="sessionData"></param>
        /// <param name="tracker">
        /// May be NULL
        /// </param>
        public void LoadFromROXObject(ROX.LayeredTextBox roxLayeredObject,
            ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(roxLayeredObject.LayeredMoveableObject, order,
                sessionData, tracker);
            ROX.TextBoxRP resolvedTextBoxRP = roxLayeredObject.TextBoxRP.Resolve(
                sessionData);
            ((ILoadFromROXObject<ROX.TextBoxRP>)mTextBoxRP).LoadFromROXObject(resolvedTextBoxRP,
                order, sessionData, tracker);
            mComposedHeight = roxLayeredObject.ComposedHeight;
            mComposedWidth = roxLayeredObject.ComposedWidth;
            TextCaptionSet = roxLayeredObject.TextCaptionSet;
            if (roxLayeredObject.FontPointSizeSpecified)
            {
                mFontPointSize = roxLayeredObject.FontPointSize;
            }
            else
            {
                mFontPointSize = null;
            }
            mbUseFixedTextSize = roxLayeredObject.UseFixedTextSize;
            IsMovable = roxLayeredObject.IsMovable;
            IsSizeable = roxLayeredObject.IsSizeable;
            BgWidthInInches = roxLayeredObject.BgWidthInInches;
            BgHeightInInches = roxLayeredObject.BgHeightInInches;
        }
        #endregion

        #region IConvertToEditOps members

        /// <summary>
        /// Creates and populates the EditOps property that allows a .AWXML object
        /// to be saved out as one or more edit operations.  The edit operations 
        /// will consist of an object that has: Name, Value, and Comment properties.
        /// This method follows the IConvertToEditOps deferred population pattern.
        /// </summary>
        /// <returns>An array of EditOp type objects</returns>
        public ROX.EditOp[] GetEditOps()
        {
            // Create a list to hold the edit operations.
            List<ROX.EditOp> op = new List<ROX.EditOp>();
            ROX.EditOp editStep = null;  // used to create each edit object

            // since each object can be filled in independently of the others,
            // we will create several independent edit operations

            // ComposedWidth
            editStep = new ROX.EditOp();  // create a new editop object
            editStep.Name = "ComposedWidth";  // give it a unique name
            editStep.Value = ComposedWidth.ToString();  // fill in the value
            op.Add(editStep);  // add the editop object to the list

            // ComposedHeight
            editStep = new ROX.EditOp();
            editStep.Name = "ComposedHeight";
            editStep.Value = ComposedHeight.ToString();
            op.Add(editStep);

            // XLocation
            editStep = new ROX.EditOp();
            editStep.Name = "XLocation";
            editStep.Value = XLocation.ToString();
            op.Add(editStep);

            // YLocation
            editStep = new ROX.EditOp();
            editStep.Name = "YLocation";
            editStep.Value = YLocation.ToString();
            op.Add(editStep);

            // TextCaptionSet
            editStep = new ROX.EditOp();
            editStep.Name = "TextCaptionSet";
            editStep.Value = TextCaptionSet.ToString();
            op.Add(editStep);

            // IsMovable
            editStep = new ROX.EditOp();
            editStep.Name = "IsMovable";
            editStep.Value = IsMovable.ToString();
            op.Add(editStep);

            // IsSizeable
            editStep = new ROX.EditOp();
            editStep.Name = "IsSizeable";
            editStep.Value = IsSizeable.ToString();
            op.Add(editStep);

            // BgWidthInInches
            editStep = new ROX.EditOp();
            editStep.Name = "BgWidthInInches";
            editStep.Value = BgWidthInInches.ToString();
            op.Add(editStep);

            // BgHeightInInches
            editStep = new ROX.EditOp();
            editStep.Name = "BgHeightInInches";
            editStep.Value = BgHeightInInches.ToString();
            op.Add(editStep);

            // UseFixedTextSize
            editStep = new ROX.EditOp();
            editStep.Name = "UseFixedTextSize";
            editStep.Value = UseFixedTextSize.ToString();
            op.Add(editStep);

            // FontPointSize
            editStep = new ROX.EditOp();
            editStep.Name = "FontPointSize";
            editStep.Value = FontPointSize.ToString();
            op.Add(editStep);

            // Serialize the object, and assign that to a parameter.
            string serializedROX = SerializeTextBoxRPtoROX();
            if (serializedROX != null)
            {
                editStep = new ROX.EditOp();
                editStep.Name = "TextBoxRP";  // match the member variable name
                editStep.Value = serializedROX;
                op.Add(editStep);
            }

            // convert the list to the XML array format
            ROX.EditOp[] returnList = op.ToArray();

            return returnList;
        }
        #endregion

        #region ISetParameter members

        /// <summary>
        /// Loads the ILayeredObject with the value to be used for the registered member variable.
        /// This class has to handle some unusual cases, partly because this class has some
        /// properties calculated from multiple member values.
        /// </summary>
        /// <param name="paramName">The name attribute of the ROX XML object.</param>
        /// <param name="paramValue">The stored value of the specified member variable.</param>
        public void SetParameter(string paramName, string paramValue)
        {
            if (paramName == "XLocation")
            {   // LayeredObject property
                XLocation = double.Parse(paramValue);
                return;
            }

            if (paramName == "YLocation")
            {   // LayeredObject property
                YLocation = double.Parse(paramValue);
                return;
            }

            if (paramName == "ComposedWidth")
            {
                mComposedWidth = double.Parse(paramValue);
                return;
            }

            if (paramName == "ComposedHeight")
            {   // new for Encoder
                mComposedHeight = double.Parse(paramValue);
                return;
            }

            if (paramName == "TextCaptionSet")
            {
                TextCaptionSet = bool.Parse(paramValue);
                return;
            }

            if (paramName == "IsMovable")
            {   // new for Encoder
                IsMovable = bool.Parse(paramValue);
                return;
            }

            if (paramName == "IsSizeable")
            {   // new for Encoder
                IsSizeable = bool.Parse(paramValue);
                return;
            }

            if (paramName == "BgWidthInInches")
            {   // LayeredObject property
                BgWidthInInches = double.Parse(paramValue);
                return;
            }

            if (paramName == "BgHeightInInches")
            {   // LayeredObject property
                BgHeightInInches = double.Parse(paramValue);
                return;
            }

            if (paramName == "FontPointSize")
            {   // new for Encoder
                if (string.IsNullOrEmpty(paramValue))
                {
                    mFontPointSize = null;
                }
                else
                {
                    mFontPointSize = (float)(double.Parse(paramValue));
                }
                return;
            }

            if (paramName == "UseFixedTextSize")
            {   // new for Encoder
                UseFixedTextSize = bool.Parse(paramValue);
                return;
            }

            if (paramName == "TextBoxRP")
            {
                TextBoxRP replacementTextBox = LoadTextRPFromROXString(paramValue);
                if (replacementTextBox != null)
                {
                    // Encoder version.
                    mTextBoxRP = replacementTextBox;
                }
                return;
            }

            // this is from a .jmg file
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to LayeredTextBox.SetParameter");
        }

        #endregion

        #region ILoadFromImxTransform

        /// <summary>
        /// True if this LayeredObjects is trying to load itself from its IMX chain (possibly from MRAM).
        /// </summary>
        /// <remarks>
        /// This property must be explicitly set to TRUE when reloading from an IMX transform, only
        /// in special workflow scenarios such as MRAM, etc...
        /// 
        /// Under those circumstances, callers <b>must</b> set IsLoadingFromChain to true
        /// <b>before</b> calling OnStartLoadFromImxTransform (which is going to call GetSourceDimensions).
        /// 
        /// If IsLoadingFromChain is set to TRUE, this object will bypass some initialization of
        /// its conditional attributes.  This is especially relevant for LayeredText, for
        /// which we're promising that from an HDM amplification layer's perspective, the
        /// IMX chain remains intact.
        /// </remarks>
        public bool IsLoadingFromChain { get; set; }

        /// <summary>
        /// Loads the state of this instance from the supplied transform 
        /// by querying its trampdata.
        /// </summary>
        /// <remarks>
        /// Some members are read-only, and are initialized by OnStartLoadFromImxTransform.
        /// These include the SourceWidth and SourceHeight.
        /// </remarks>
        public void LoadFromImxTransform(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            // Get the text box
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg3 ctc =
                xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg3;
            if (ctc == null)
            {
                throw new Exception("LayeredText.LoadFromImxTransform failed to " +
                    "load from the xform labeled \"" + xform.Label + "\"");
            }

            // Get all trampDataKeyNames in the xform.
            // Use this list to determine whether or not to load
            // various values present in some ImxLayeredText, but 
            // possibly not in others.
            // By default, assume TextBoxRP is to be used for populating 
            // TextBoxRP, unless that's specified as null in the trampdata.
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData ctcTrampData =
                xform as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData;
            List<string> trampDataKeyNames = new List<string>();
            if (ctcTrampData != null)
            {
                object tmp = null;
                ctcTrampData.GetTrampDataKeyNames(ref tmp);

                if (tmp != null && tmp is string[])
                {
                    trampDataKeyNames.AddRange((string[])tmp);
                }
            }

            // Check if this xform has TextBoxRP trampData
            bool trampDataFound = false;

            if (trampDataKeyNames.Contains("TextBoxRP"))
            {
                object roxTextBoxRP;
                ctcTrampData.GetTrampData("TextBoxRP", out roxTextBoxRP);

                TextBoxRP newTextBoxRP = LoadTextRPFromROXString((string)roxTextBoxRP);
                if (newTextBoxRP != null)
                {
                    // use the trampdata-recreated TextBoxRP
                    mTextBoxRP = newTextBoxRP;
                    trampDataFound = true;
                }
                else
                {
                    Log.LogWarn("LoadFromImxTransform - the TextBoxRP failed to " +
                        "LoadFromROX successfully. Will need to TextBoxRP properties " +
                        "using IMX properties");
                }
            }

            // attempt to decompose the values from the xform into the TextBoxRP
            if (!trampDataFound)
            {
                // just recreate the entire text box
                mTextBoxRP = new TextBoxRP();

                // set the other properties from the official IMX interface
                TextCaption = ctc.Caption;
                Color clr = Color.FromArgb((int)ctc.Red, (int)ctc.Green, (int)ctc.Blue);
                TextColor = clr;
                TextFontName = ctc.FontName;
                TextJustification =
                    new TextJustification((int)ctc.Justification);
                TextIsBold = ctc.Bold;
                TextIsItalic = ctc.Italic;
                TextIsUnderline = ctc.Underline;
            }

            // reload the invariant attributes from the official IMX interface
            // (bypass the properties to avoid side effects).  Invariant means
            // that these properties should be set the same no matter what IMX
            // editor you're using.
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite ekcKEC =
                (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite)xform;
            XLocation = ekcKEC.XLocation;
            YLocation = ekcKEC.YLocation;
            mComposedWidth = ekcKEC.ComposedWidth;
            mComposedHeight = ekcKEC.ComposedHeight;

            // If the xform conforms to the fixed font size interface, then
            // load from it.  FontPointSize, UseFixedTextSize
            // These interfaces aren't in the diw composite interface, but
            // are for legacy reasons.
            if (xform is IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2)
            {
                // Note, only load the properties from the official IMX interface.
                IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2 impl =
                    (IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2)xform;

                object objLoad = null;
                if (trampDataKeyNames.Contains("FontIsClientSpecified"))
                {
                    ctcTrampData.GetTrampData("FontIsClientSpecified", out objLoad);
                    if ((bool)objLoad)
                    {
                        if (trampDataKeyNames.Contains("FontPointSize"))
                        {
                            ctcTrampData.GetTrampData("FontPointSize", out objLoad);
                            FontPointSize = (Nullable<float>)objLoad;
                        }
                        if (trampDataKeyNames.Contains("UseFixedTextSize"))
                        {
                            ctcTrampData.GetTrampData("UseFixedTextSize", out objLoad);
                            UseFixedTextSize = (bool)objLoad;
                        }
                        FontPointSizeMin = (float)impl.FontSizeMin;
                        FontPointSizeMax = (float)impl.FontSizeMax;
                    }
                }

                WordWrap = impl.WordWrap;
                VerticalAlignment =
                    LayeredText.ConvertFromCTSVerticalAlignment((CTS.TextVertAlignment)impl.VertAlignment);
                HorizontalAlignment =
                    LayeredText.ConvertFromCTSHorizontalAlignment((CTS.TextHorzAlignment)impl.HorzAlignment);
            }

            // The Editor may not hide or show elemnets without this
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation ekcKER =
                (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation)xform;
            RotationAngle = ekcKER.RotationAngle;

            // Source width and height need to be set independetly of the source,
            // since it can be reloaded from layer data without instantiating a 
            // source (e.g. in an MiddleFrame, which has no pointer to the
            // LayeredBackgroundImage.
            //
            // Can't do this at the beginning on a subsequent save
            GetSourceDimensions(xform); // sets mWidth, mHeight

            // For some reason the local vars were also getting updated to the source, and GetSummary outputs
            // false during debug if two text layers are applied, when the first layer is set to visible = false.
            if (trampDataKeyNames.Contains("Width"))
            {
                object objWidth;
                ctcTrampData.GetTrampData("Width", out objWidth);
                if (objWidth != null)
                {
                    mWidth = (double)objWidth;
                }
            }
            if (mWidth == 0)
            {
                mWidth = SourceWidth;
            }
            if (trampDataKeyNames.Contains("Height"))
            {
                object objHeight;
                ctcTrampData.GetTrampData("Height", out objHeight);
                if (objHeight != null)
                {
                    mHeight = (double)objHeight;
                }
            }
            if (mHeight == 0)
            {
                mHeight = SourceHeight;
            }
            if (trampDataKeyNames.Contains("TextCaptionSet"))
            {
                object objLoad;
                ctcTrampData.GetTrampData("TextCaptionSet", out objLoad);
                if (objLoad != null)
                {
                    TextCaptionSet = (bool)objLoad;
                }
            }
            if (trampDataKeyNames.Contains("IsMovable"))
            {
                object objLoad;
                ctcTrampData.GetTrampData("IsMovable", out objLoad);
                if (objLoad != null)
                {
                    IsMovable = (bool)objLoad;
                }
            }
            if (trampDataKeyNames.Contains("IsSizeable"))
            {
                object objLoad;
                ctcTrampData.GetTrampData("IsSizeable", out objLoad);
                if (objLoad != null)
                {
                    IsSizeable = (bool)objLoad;
                }
            }
            if (trampDataKeyNames.Contains("BgWidthInInches"))
            {
                object objLoad;
                ctcTrampData.GetTrampData("BgWidthInInches", out objLoad);
                if (objLoad != null)
                {
                    BgWidthInInches = (double)objLoad;
                }
            }
            if (trampDataKeyNames.Contains("BgHeightInInches"))
            {
                object objLoad;
                ctcTrampData.GetTrampData("BgHeightInInches", out objLoad);
                if (objLoad != null)
                {
                    BgHeightInInches = (double)objLoad;
                }
            }
        }
        #endregion  // ILoadFromImxTransform

        #region Public properties

        /// <summary>
        /// The LayeredObject that composed pixels under this LayeredText object, 
        /// and hence functions as the "Background" layer below this LayeredMoveableObject.
        /// </summary>
        public override object Source
        {
            get
            {
                return base.Source;
            }
            set
            {
                if (Source != value)
                {
                    base.Source = value;
                }
            }
        }

        /// <summary>
        /// The aspect ratio (width/height) of the top layer, expressed as a double.
        /// </summary>
        public override double AspectRatio
        {
            get
            {
                return (ComposedHeight != 0) ? ComposedWidth / ComposedHeight : 1.0;
            }
        }

        /// <summary>
        /// Returns the composed width of the text box; setting has no effect.
        /// </summary>
        public override double ScaleFactor
        {
            get { return ComposedWidth; }

            // Needed to set to some intermeadiate value so the editor could set ScaleFactor
            // up before it wanted to. This leaves the user with something sensible when they cannot
            // do a particular edit
            set { }
        }

        /// <summary>
        /// Constructs an image for an editor.
        /// </summary>
        /// <param name="editorMaxSize"></param>
        /// <returns></returns>
        /// <remarks>
        /// This method overrides the default implementation so that the
        /// trampdata is not set on the transform while the editor image
        /// is generated by the base class.
        /// </remarks>
        public override Image GetImageForEditor(int editorMaxSize)
        {
            // Don't initialize the trampdata on the LayeredTextBox xform
            // in an actual rendering chain.
            Image retValue = null;

            DoSetTrampData = false;

            try
            {
                retValue = base.GetImageForEditor(editorMaxSize);
            }
            finally
            {
                DoSetTrampData = true;
            }

            return retValue;
        }

        /// <summary>
        /// Returns the movability type, despite the property the class has for editing it
        /// </summary>
        public override Movability Movability
        {
            get
            {
                return (IsMovable) ? (Movability.Movable) : (Movability.NotMovable);
            }
        }

        /// <summary>
        /// Returns the sizeability type, despite the property the class has for editing it
        /// </summary>
        public override Sizeability Sizeability
        {
            get
            {
                return (IsSizeable) ? (Sizeability.Sizeable) : (Sizeability.NotSizeable);
            }
        }

        /// <summary>
        /// Returns the rotatability type, despite the property the class has for editing it
        /// </summary>
        public override Rotatability Rotatability
        {
            get
            {
                return (IsRotatable) ? (Rotatability.Rotatable) : (Rotatability.NotRotatable);
            }
        }

        /// <summary>
        /// Indicates how ScaleFactor should be scaled
        /// </summary>
        public override ScaleApplicationMode ScaleApplicationMode
        {
            get { return ScaleApplicationMode.IgnoreUseWidthAndHeight; }
        }

        /// <summary>
        /// The width, in composed background pixels, of the top (text) layer.
        /// </summary>
        public override double ComposedWidth
        {
            get
            {
                return mComposedWidth ;
            }
            set
            {
                if (value != mComposedWidth)
                {
                    mComposedWidth = value;
                    mTextBoxRP.WidthInInches = (float)(mComposedWidth *
                        BgWidthInInches);
                }
            }
        }

        /// <summary>
        /// The height, in composed background pixels, of the top (text) layer.
        /// </summary>
        public override double ComposedHeight
        {
            get
            {
                return mComposedHeight;
            }
            set
            {
                if (value != mComposedHeight)
                {
                    mComposedHeight = value;
                    mTextBoxRP.HeightInInches = (float)(mComposedHeight *
                        BgHeightInInches);
                }
            }
        }

        /// <summary>
        /// Gets the multiplier of the font size per text character. 
        /// </summary>
        /// <remarks>
		/// <para>
		/// Callers can adjust the font size to compensate for the font design of a 
		/// specific typeface. More condensed fonts (fonts with a smaller relation 
		/// of character height to character width) can use higher values to use the 
		/// full print area.
		/// </para>
		/// </remarks>
		public float FontPointSizeMultiplier
        {
            get { return mTextBoxRP.FontPointSizeMultiplier; }
        }

        /// <summary>
        /// Gets FontPointSizeMinAdjustment that can be used to efficientily change
        /// the font size specified in the Cfg
        /// </summary>
        private float FontPointSizeMinAdjustment
        {
            get { return Config.Cfg.GetFloat("TextBoxParts\\TextBoxRP", "ClipFontPointSizeMinAdjustment", 0); }
        }

        /// <summary>
        /// Serves as the basis for calculation of the ComposedHeight value.
        /// </summary>
        private double MinHeightInInches
        {
            get { return mTextBoxRP.MinHeightInInches; }
        }

        public override double? MinComposedHeight
        {
            get 
            {
                // The minimum height is the font size in inches, converted to pixels 
                // using the background scene's composed height.
                return (MinHeightInInches > 0) ? MinHeightInInches / BgHeightInInches : (double?)null;                   
            }
        }

        public override double? MinComposedWidth
        {
            get
            {
                // The minimum width is the minimum height times 1.5
                return (MinHeightInInches > 0) ? 1.5 * MinHeightInInches / BgWidthInInches : (double?)null;
            }
        }

        #endregion  // Public properties

        #region private/support methods

        /// <summary>
        /// Copies the save state properties.
        /// </summary>
        /// <remarks>
        /// Call base class after member vars copied.
        /// </remarks>
        /// <param name="clone"></param>
        protected override void WeakCloneMembers(ILayeredObject clone)
        {
            base.WeakCloneMembers(clone);

            ((LayeredTextBox)clone).mTextBoxRP = mTextBoxRP.Clone() as TextBoxRP;
            ((LayeredTextBox)clone).XLocation = XLocation;
            ((LayeredTextBox)clone).YLocation = YLocation;
            ((LayeredTextBox)clone).mComposedWidth = mComposedWidth;
            ((LayeredTextBox)clone).mComposedHeight = mComposedHeight;
            ((LayeredTextBox)clone).TextCaptionSet = TextCaptionSet;
            ((LayeredTextBox)clone).IsMovable = IsMovable;
            ((LayeredTextBox)clone).IsSizeable = IsSizeable;
            ((LayeredTextBox)clone).BgWidthInInches = BgWidthInInches;
            ((LayeredTextBox)clone).BgHeightInInches = BgHeightInInches;
            ((LayeredTextBox)clone).mFontPointSize = mFontPointSize;
            ((LayeredTextBox)clone).mbUseFixedTextSize = mbUseFixedTextSize;
        }

        /// <summary>
        /// Wraps the procedure of serializing the TextBoxRP member variable 
        /// to its Rox string representation.
        /// </summary>
        /// <returns>Roxstring if success.  Null if failure.</returns>
        private string SerializeTextBoxRPtoROX()
        {
            string retStr = null;  // string to dump the result

            // Encoder: doesn't make a copy as the Kiosk version does.

            IConvertToROXObject convertToROXObj = (IConvertToROXObject)mTextBoxRP;
            if (convertToROXObj != null)
            {
                try
                {
                    // clean up any shared ROX objs
                    ConversionErrorType err;
                    // Dummy SessionData object, necessary to HDM the serialization.
                    ROX.SessionData sessionData = ROX.SessionData.Empty;

                    ROX.TextBoxRP tmp = (ROX.TextBoxRP)convertToROXObj.ConvertToROXObject(
                        null, null, sessionData,
                        new NullCheckConversionCancellation(), out err);
                    if (err == ConversionErrorType.Success)
                    {
                        retStr = ROX.SessionSaver.Serialize(sessionData.Session);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // clean up stuff
                    convertToROXObj.DumpROXLabels();
                }
            }

            return retStr;
        }

        /// <summary>
        /// used to get the TextBox into the transform in a round-about way
        /// </summary>
        /// <param name="roxString"></param>
        /// <returns></returns>
        private TextBoxRP LoadTextRPFromROXString(string roxString)
        {
            TextBoxRP tempTextBoxRp = null;
            
            try
            {
                // Deserialize the rox string into a TextBoxRP obj ((or replacement obj?))
                ROX.Session deserializedSessionObj =
                    ROX.SessionLoader.LoadXmlString(roxString);

                // Resolve any shared data references
                ROX.SessionData sessionDataObj = new ROX.SessionData();
                deserializedSessionObj.UpdateSessionData(sessionDataObj);

                ROX.TextBoxRP[] resolvedTextBoxRpObjArr = null;
                ROX.TextBoxRP[] resolvedTextBoxRpDefinitionsArr =
                    deserializedSessionObj.TextBoxRPDefinitions;
                resolvedTextBoxRpObjArr = new ROX.TextBoxRP[resolvedTextBoxRpDefinitionsArr.Length];
                for (int i = 0; i < resolvedTextBoxRpDefinitionsArr.Length; i++)
                {
                    resolvedTextBoxRpObjArr[i] = resolvedTextBoxRpDefinitionsArr[i].Resolve(
                        sessionDataObj);
                }

                // Copy the values into the template
                tempTextBoxRp = new TextBoxRP();
                tempTextBoxRp.LoadFromROXObject(resolvedTextBoxRpObjArr[0],
                    null, sessionDataObj, null);
            }
            catch (Exception)
            {
            }

            return tempTextBoxRp;
        }


        /// <summary>
        /// Converts a TextBoxRP horizontal alignment into a LayeredTextBox TextAlignment,
        /// which can be null.
        /// </summary>
        /// <param name="horzAlignment">A TextBoxRP enumerated value.</param>
        /// <returns>A LayeredTextBox HorizontalAlignment enumerated value,
        /// or null to mean "not set".
        /// </returns>
        /// <remarks>
        /// Encoder doesn't have a corresponding source TextBoxTextAlignment,
        /// but this functionality can be moved out of the Kiosk class only
        /// if its added to the Encoder class.
        /// </remarks>
        public static Nullable<LayeredTextHorizontalAlignment>
            ConvertFromTextBoxHorizontalAlignment(
            Nullable<TextBoxTextHorizontalAlignment> horzAlignment)
        {
            if (horzAlignment == null)
            {
                return null;
            }

            switch (horzAlignment.Value)
            {
                case TextBoxTextHorizontalAlignment.Left:
                    return LayeredTextHorizontalAlignment.Left;
                case TextBoxTextHorizontalAlignment.Center:
                    return LayeredTextHorizontalAlignment.Center;
                case TextBoxTextHorizontalAlignment.Right:
                    return LayeredTextHorizontalAlignment.Right;
                case TextBoxTextHorizontalAlignment.None:
                    return null;
                default:
                    throw new Exception("cannot map text box horizontal alignment " +
                        horzAlignment.ToString());
            }
        }

        /// <summary>
        /// Converts a TextBoxRP vertical alignment into a LayeredTextBox
        /// VerticalAlignment enumerated value, which can be null.
        /// </summary>
        /// <param name="vertAlignment"></param>
        /// <returns></returns>
        /// <remarks>
        /// Encoder doesn't have a corresponding TextBoxTextAlignment,
        /// but this functionality can be moved out of the Kiosk class
        /// only if it's added to the Encoder class.
        /// </remarks>
        public static Nullable<LayeredTextVerticalAlignment>
            ConvertFromTextBoxTextVerticalAlignment(
            Nullable<TextBoxTextVerticalAlignment> vertAlignment)
        {
            if (vertAlignment == null)
            {
                return null;
            }

            switch (vertAlignment.Value)
            {
                case TextBoxTextVerticalAlignment.Top:
                    return LayeredTextVerticalAlignment.Top;
                case TextBoxTextVerticalAlignment.Center:
                    return LayeredTextVerticalAlignment.Center;
                case TextBoxTextVerticalAlignment.Bottom:
                    return LayeredTextVerticalAlignment.Bottom;
                case TextBoxTextVerticalAlignment.None:
                    return null;
                default:
                    throw new Exception("cannot map text box vertical alignment " +
                        vertAlignment.ToString());
            }
        }

        /// <summary>
        /// Converts a LayeredTextBox HorizontalAlignment value to its 
        /// equivalent TextBoxRP TextBoxTextHorizontalAlignment value.
        /// Can accept null params or return null.
        /// </summary>
        /// <param name="horzAlignment"></param>
        /// <returns></returns>
        public static Nullable<TextBoxTextHorizontalAlignment>
            ConvertToTextBoxTextHorizontalAlignment(
            Nullable<LayeredTextHorizontalAlignment> horzAlignment)
        {
            if (horzAlignment == null)
            {
                return null;
            }

            switch (horzAlignment.Value)
            {
                case LayeredTextHorizontalAlignment.Left:
                    return TextBoxTextHorizontalAlignment.Left;
                case LayeredTextHorizontalAlignment.Center:
                    return TextBoxTextHorizontalAlignment.Center;
                case LayeredTextHorizontalAlignment.Right:
                    return TextBoxTextHorizontalAlignment.Right;
                default:
                    throw new Exception("cannot map layered text horizontal " +
                        "alignment " + horzAlignment.ToString());

            }
        }

        /// <summary>
        /// Converts a LayeredTextBox VerticalAlignment value to its equivalent 
        /// TextBoxRP TextBoxTextVerticalAlignment value.
        /// Can accept null params or return null.
        /// </summary>
        /// <param name="vertAlignment"></param>
        /// <returns></returns>
        public static Nullable<TextBoxTextVerticalAlignment>
            ConvertToTextBoxTextVerticalAlignment(
            Nullable<LayeredTextVerticalAlignment> vertAlignment)
        {
            if (vertAlignment == null)
            {
                return null;
            }

            switch (vertAlignment.Value)
            {
                case LayeredTextVerticalAlignment.Top:
                    return TextBoxTextVerticalAlignment.Top;
                case LayeredTextVerticalAlignment.Center:
                    return TextBoxTextVerticalAlignment.Center;
                case LayeredTextVerticalAlignment.Bottom:
                    return TextBoxTextVerticalAlignment.Bottom;
                default:
                    throw new Exception("cannot map layered text vertical" +
                        " alignment " + vertAlignment.ToString());
            }
        }

        private static CTS.TextHorzAlignment ConvertToCTSHorizontalAlignment(
            Nullable<LayeredTextHorizontalAlignment> horzAlignment)
        {
            if (horzAlignment == null)
            {
                return CTS.TextHorzAlignment.NONE;
            }

            switch (horzAlignment.Value)
            {
                case LayeredTextHorizontalAlignment.Left:
                    return CTS.TextHorzAlignment.LEFT;
                case LayeredTextHorizontalAlignment.Center:
                    return CTS.TextHorzAlignment.MIDDLE;
                case LayeredTextHorizontalAlignment.Right:
                    return CTS.TextHorzAlignment.RIGHT;
                default:
                    throw new Exception("cannot map layered text horizontal " +
                        "alignment " + horzAlignment.ToString());
            }
        }

        private static CTS.TextVertAlignment ConvertToCTSVerticalAlignment(
            Nullable<LayeredTextVerticalAlignment> vertAlignment)
        {
            if (vertAlignment == null)
            {
                return CTS.TextVertAlignment.NONE;
            }

            switch (vertAlignment.Value)
            {
                case LayeredTextVerticalAlignment.Top:
                    return CTS.TextVertAlignment.ABOVE;
                case LayeredTextVerticalAlignment.Center:
                    return CTS.TextVertAlignment.MIDDLE;
                case LayeredTextVerticalAlignment.Bottom:
                    return CTS.TextVertAlignment.BELOW;
                default:
                    throw new Exception("cannot map layered text vertical " +
                        "alignment " + vertAlignment.ToString());
            }
        }

        private static Nullable<LayeredTextHorizontalAlignment>
            ConvertFromCTSHorizontalAlignment(CTS.TextHorzAlignment horzAlignment)
        {
            switch (horzAlignment)
            {
                case CTS.TextHorzAlignment.LEFT:
                    return LayeredTextHorizontalAlignment.Left;
                case CTS.TextHorzAlignment.MIDDLE:
                    return LayeredTextHorizontalAlignment.Center;
                case CTS.TextHorzAlignment.RIGHT:
                    return LayeredTextHorizontalAlignment.Right;
                case CTS.TextHorzAlignment.NONE:
                    return null;
                default:
                    throw new Exception("cannot map layered text horizontal " +
                        "alignment " + horzAlignment.ToString());
            }
        }

        private static Nullable<LayeredTextVerticalAlignment>
            ConvertFromCTSVerticalAlignment(CTS.TextVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case CTS.TextVertAlignment.ABOVE:
                    return LayeredTextVerticalAlignment.Top;
                case CTS.TextVertAlignment.MIDDLE:
                    return LayeredTextVerticalAlignment.Center;
                case CTS.TextVertAlignment.BELOW:
                    return LayeredTextVerticalAlignment.Bottom;
                case CTS.TextVertAlignment.NONE:
                    return null;
                default:
                    throw new Exception("cannot map layered text vertical " +
                        "alignment " + vertAlignment.ToString());
            }
        }

        #endregion
    }
}
