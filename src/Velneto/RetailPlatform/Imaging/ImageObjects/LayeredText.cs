/*
 * Models an editable text layer: caption, optional suggested placeholder text, font, style,
 * colour, justification, and a text size expressed as a fraction of the layer's long side. Setters
 * keep a shared PieceOfText in step. When fixed text size is on, they recompute the composed width
 * and height by measuring the text; stretching the composed size instead derives the text size
 * from it. When both maximum composed sizes are positive, DisplayedCaption clips the caption
 * through a text box. InitTransforms pushes this state into creative-text transforms and
 * LoadFromImxTransform reads it back. ROX conversion, edit-op lists, SetParameter and cloning
 * carry the same fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using IMXCKEYCHROMAEDITOPERATIONCTRLLib;
using IMXCKEYCHROMACUTOPERATIONCTRLLib;
using IMXCROPOPERATIONCTRLLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;

using IMXDIWFGSCENECOMPOSEAGGLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;
using IMXDIWMASKCOMPOSEAGGLib;
using IMXDIWUSERIMAGEAGGLib;
using IMXIMAGECHAINHOLDERLib;
using IMXNOPOPERATIONCTRLLib;
using IMXRAWIMAGESOURCECTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXDIWTEXTRENDERCOMPOSEAGGLib;
using STORYDOCCOMLib;


using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using TextJustification = Velneto.RetailPlatform.Imaging.Common.TextJustification;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// The class is serializable, but mTextBoxRP is marked NonSerialized. After deserialization the
    /// TextBoxRP property creates a new box when one is needed.
    /// </summary>
    [Serializable]
    public class LayeredText : LayeredResizableObject, ILayeredText, ILoadFromImxTransform, ILoadFromROXObject<ROX.LayeredText>, IConvertToEditOps, ILayeredTextHelper
    {
        /// <summary>The values of TextJustification.Value as the My Greetings composition screen names them.</summary>
        public enum TextJustificationValues
        {
            /// <summary>
            /// Each member takes its number from the matching TextJustification constant, so
            /// casting between the two keeps the value.
            /// </summary>
            LEFTJUSTIFIED = TextJustification.Left,
            RIGHTJUSTIFIED = TextJustification.Right,
            CENTERJUSTIFIED = TextJustification.Center
        }

        #region Constructors

        /// <summary>
        /// Every other constructor chains to this one. mCaptionText therefore starts null, so
        /// TextCaptionSet is false until a caption is assigned.
        /// </summary>
        public LayeredText()
        {
            mPieceOfText.mCaption = DEFAULT_CAPTION; // per spec, default is empty string
            mEnableSuggestedText = false;            // and suggested text is disabled by default
        }

        public LayeredText(bool isBold, bool isUnderline, bool isItalic)
            : this()
        {
            mPieceOfText.IsBold = isBold;
            mPieceOfText.IsUnderline = isUnderline;
            mPieceOfText.IsItalic = isItalic;
        }

        /// <summary>
        /// The caption is set last, after the colour and font. The font setter skips recomputing
        /// while the caption is still empty, so with fixed text size only the caption setter
        /// measures, using the final font.
        /// </summary>
        public LayeredText(string caption, Color color, string fontName,
            bool isBold = false, bool isUnderline = false, bool isItalic = false)
            : this(isBold, isUnderline, isItalic)
        {
            TextColor = color;
            TextFontName = fontName;
            TextCaption = caption;
        }

        /// <summary>
        /// TextSize is applied after the chained constructor has already set the caption. Under
        /// fixed text size the composed size is therefore measured once with the default size and
        /// then again with this one.
        /// </summary>
        public LayeredText(string caption, Color color, string fontName,
            double textSize,
            bool isBold = false, bool isUnderline = false, bool isItalic = false)
            : this(caption, color, fontName, isBold, isUnderline, isItalic)
        {
            TextSize = textSize;
        }

        public LayeredText(string caption, Color color, string fontName,
            TextJustification justification,
            bool isBold = false, bool isUnderline = false, bool isItalic = false)
            : this(caption, color, fontName, isBold, isUnderline, isItalic)
        {
            // Justification never triggers a recompute, so its position after the caption costs
            // nothing.
            TextJustification = justification;
        }

        public LayeredText(string caption, Color color, string fontName,
            double textSize, TextJustification justification,
            bool isBold = false, bool isUnderline = false, bool isItalic = false)
            : this(caption, color, fontName, textSize, isBold, isUnderline, isItalic)
        {
            TextJustification = justification;
        }

        #endregion //Constructors

        #region ILayeredObject Implementation
        /// <summary>
        /// Uses the base CloneMembers path and then copies TextSize through the interface. The copy
        /// therefore follows the TextSize setter's rule: it recomputes only when the clone has a
        /// non-empty caption and fixed text size.
        /// </summary>
        public override ILayeredObject Clone()
        {
            LayeredText retValue = new LayeredText();
            base.CloneMembers(retValue);
            ((ILayeredText)retValue).TextSize = this.TextSize;
            return retValue;
        }

        public override ILayeredObject WeakClone()
        {
            LayeredText retValue = new LayeredText();
            base.WeakCloneMembers(retValue);
            return retValue;
        }

        protected override void InitConditionalAttributes(ITransform xform)
        {
            bool needRelease = false;   //Do we need to do a GetChain call and release the xform at the end
            // While the object is being built from a chain, LoadFromImxTransform supplies the
            // dimensions. The read-only flag is set so the dimensions are not derived again here.
            if (this.IsLoadingFromChain)
            {
                this.mReadOnlyAttributesInitialized = true;
                return;
            }

            // Resetting to zero first means that any path below which finds no usable source
            // leaves the layer at 0 by 0.
            mWidth = 0;     //Explictly clear the original width; this initialization will
            mHeight = 0;    //recalculate it

            // With no source the layer stays 0 by 0. RecomputeComposedWidthAndHeight then returns
            // early and leaves the composed size as it was.
            if (Source == null)
            {
                return;
            }

            // The source type decides where the dimensions come from: a background image's own
            // size, a background scene's chain resolution, or another layered object's source
            // size. A source of any other type keeps 0 by 0.
            if (this.Source is LayeredBackgroundImage)
            {
                LayeredBackgroundImage lb = (LayeredBackgroundImage)Source;
                mWidth = lb.Width;     //Save so we don't have to recalc
                mHeight = lb.Height;
                return;
            }

            if (this.Source is LayeredBackgroundScene)
            {
                try
                {
                    //First get the size, either by source key and Scene Size or menu tags and SuggestedScene Size
                    if (xform == null)
                    {
                        //Need to do a basic chain, set size to the bg scene, and execute it to get the dims
                        needRelease = true;
                        // A chain is built only when the caller passed none. needRelease makes the
                        // finally block release just this local chain.
                        xform = this.GetChain(ColorSpaceNames.Srgb8, this.ImageSize, null);
                        ((IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform).StatusOK();
                    }
                    IMXRESSELECTOPERATIONCTRLLib.IImxTransform xformtool = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform;
                    mWidth = xformtool.GetHorzResolution(0, 0);
                    mHeight = xformtool.GetVertResolution(0, 0);
                }
                finally
                {
                    if (needRelease && xform != null)
                    {
                        xform.Release();
                        xform = null;    //All done with this object
                    }
                }
                return;
            }

            if (this.Source is ILayeredObject) // Paper Size, Background Color
            {
                ILayeredObject lo = (ILayeredObject)Source;
                // The layer takes the full source size of the object it sits on.
                mWidth = lo.SourceWidth;     //This will make it full size
                mHeight = lo.SourceHeight;
                return;
            }
        }
        #endregion

        #region ILayeredText Members

        public string TextCaption
        {
            get
            {
                // Never returns null. A caption that was never set reads as the empty default.
                return mCaptionText != null ? mCaptionText : DEFAULT_CAPTION;
            }
            set
            {
                // While mCaptionText is null the first branch always passes, so the first
                // assignment is stored even when it equals the default. The comparison is
                // case-sensitive, so a change in letter case alone counts as a change.
                if (mCaptionText == null || String.Compare(mCaptionText, value, false) != 0)
                {
                    mCaptionText = value;
                    // mPieceOfText never gets set to null, so you can't tell
                    // what it's caption was set to only by whether it is null

                    mPieceOfText.mCaption = mCaptionText != null ? value : DEFAULT_CAPTION;
                    // A caption change re-measures only under fixed text size. Otherwise the
                    // composed size is kept, and the text is fitted to it by the stretching
                    // setters.
                    if (UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        // When mCaptionText is null, GetTextCaption converts null into "".
        // There is no way to tell when someone calls GetTextCaption()
        // whether the caption was ever set.
        public bool TextCaptionSet
        {
            get
            {
                return mCaptionText != null ? true : false;
            }
        }

        public Color TextColor
        {
            get
            {
                // Colour does not affect the measured size, so the setter never recomputes.
                return mPieceOfText.TextColor;
            }
            set
            {
                mPieceOfText.TextColor = value;
            }
        }

        public string TextFontName
        {
            get
            {
                return mPieceOfText.FontName;
            }
            set
            {
                // Font names compare case-insensitively, so assigning "arial" over "Arial" changes
                // nothing. A null value stores the default font.
                if (string.Compare(mPieceOfText.FontName, value, true) != 0)
                {
                    mPieceOfText.FontName = value != null ? value : DEFAULT_FONT;

                    // Don't RecomputeComposedWidthAndHeight if caption does not exist
                    if(!string.IsNullOrEmpty(mPieceOfText.mCaption) && UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public bool TextIsBold
        {
            get
            {
                return mPieceOfText.IsBold;
            }
            set
            {
                // The style flags change glyph widths, so each one re-measures under the same
                // conditions as the font name.
                if (mPieceOfText.IsBold != value)
                {
                    mPieceOfText.IsBold = value;

                    // Don't RecomputeComposedWidthAndHeight if caption does not exist
                    if (!string.IsNullOrEmpty(mPieceOfText.mCaption) && UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public bool TextIsItalic
        {
            get
            {
                return mPieceOfText.IsItalic;
            }
            set
            {
                if (mPieceOfText.IsItalic != value)
                {
                    mPieceOfText.IsItalic = value;

                    // Don't RecomputeComposedWidthAndHeight if caption does not exist
                    if (!string.IsNullOrEmpty(mPieceOfText.mCaption) && UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public bool TextIsUnderline
        {
            get
            {
                return mPieceOfText.IsUnderline;
            }
            set
            {
                if (mPieceOfText.IsUnderline != value)
                {
                    mPieceOfText.IsUnderline = value;

                    // Don't RecomputeComposedWidthAndHeight if caption does not exist
                    if (!string.IsNullOrEmpty(mPieceOfText.mCaption) && UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public TextJustification TextJustification
        {
            get
            {
                return mPieceOfText.mTextJustification;
            }
            set
            {
                // Only the Value is compared, so an equal justification held in a different
                // instance is not stored.
                if (mPieceOfText.mTextJustification.Value != value.Value)
                {
                    mPieceOfText.mTextJustification = value;
                }
            }
        }

        public void SetMaxComposedWidthAndHeight(double maxComposedWidth, double maxComposedHeight)
        {
            // Recomputes only when both limits are positive (text box mode) or both are zero (no
            // box). One positive and one zero stores the values but leaves the composed size
            // alone. For example, (0.5, 0) stores both without measuring, and a later (0.5, 0.2)
            // measures. This recompute runs whether or not fixed text size is on.
            if (maxComposedWidth != MaxComposedWidth || maxComposedHeight != MaxComposedHeight)
            {
                MaxComposedWidth = maxComposedWidth;
                MaxComposedHeight = maxComposedHeight;
                if ((MaxComposedWidth > 0 && MaxComposedHeight > 0) ||
                    (MaxComposedWidth == 0 && MaxComposedHeight == 0))
                {
                    RecomputeComposedWidthAndHeight();
                }
            }
        }

        /// <summary>
        /// Fractions of the layer width and height that size the clipping text box. Zero turns the
        /// box off, because UseTextBoxRP and the tramp data below both test for values greater than
        /// zero.
        /// </summary>
        public double MaxComposedWidth { get; private set; }

        public double MaxComposedHeight { get; private set; }

        public bool UseFixedTextSize
        {
            get
            {
                // An explicitly assigned value wins. Otherwise the setting under ConfigKeyPath is
                // read on every call, defaulting to false, and the result is not cached.
                if (mUseFixedTextSize != null)
                {
                    return (bool)mUseFixedTextSize;
                }
                return Cfg.GetBool(ConfigKeyPath, "UseFixedTextSize", false);
            }
            set
            {
                // A null backing field lets the first explicit assignment through, even when it
                // equals the configured value.
                if (mUseFixedTextSize == null || mUseFixedTextSize != value)
                {
                    // UseTextBoxRP is sampled before the change. Turning fixed size off while a
                    // text box was active still recomputes, and that recompute now measures the
                    // unclipped caption because the text box is gone.
                    bool previousValueOfuseTextBoxRP = UseTextBoxRP;

                    mUseFixedTextSize = value;
                    if (UseFixedTextSize || previousValueOfuseTextBoxRP)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public double TextSize
        {
            get
            {
                return mPieceOfText.TextSize;
            }
            set
            {
                // The ScaleFactor, ComposedWidth and ComposedHeight setters write
                // mPieceOfText.TextSize directly. They bypass this comparison and never
                // re-measure.
                if (mPieceOfText.TextSize != value)
                {
                    mPieceOfText.TextSize = value;

                    // Don't RecomputeComposedWidthAndHeight if caption does not exist
                    if (!string.IsNullOrEmpty(mPieceOfText.mCaption) && UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public string SuggestedTextCaption
        {
            get
            {
                return mSuggestedText != null ? mSuggestedText : DEFAULT_CAPTION;
            }
            set
            {
                // A null value is stored as the empty default. The caption in mPieceOfText is
                // replaced only while suggested text is enabled.
                if (mSuggestedText == null || String.Compare(mSuggestedText, value, false) != 0)
                {
                    mSuggestedText = value != null ? value : DEFAULT_CAPTION;
                    if (EnableSuggestedText)
                    {
                        mPieceOfText.mCaption = mSuggestedText;
                        if (UseFixedTextSize)
                        {
                            RecomputeComposedWidthAndHeight();
                        }
                    }
                }
            }
        }

        public bool EnableSuggestedText
        {
            get
            {
                return mEnableSuggestedText;
            }

            set
            {
                // Either branch below runs only on a real change of the flag, so setting the same
                // value again leaves the caption untouched.
                if (mEnableSuggestedText != value)
                {
                    mEnableSuggestedText = value;

                    // if no actual caption has been set yet
                    if (mEnableSuggestedText && mCaptionText == null)
                    {
                        mPieceOfText.mCaption = mSuggestedText;
                    }
                    else
                    {
                        mPieceOfText.mCaption = mCaptionText;
                    }

                    if (UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public TextBoxType TypeOfTextBox
        {
            get
            {
                // Resolved from config on first read and then cached. An entry that does not parse
                // is logged and replaced by TextBlock. Enum.TryParse is case-sensitive here.
                if (mTypeOfTextBox == null)
                {
                    TextBoxType specifiedTextBoxType;
                    string typeOfTextBoxCfg = Cfg.GetString(ConfigKeyPath, "TypeOfTextBox", TextBoxType.TextBlock.ToString());
                    if (Enum.TryParse(typeOfTextBoxCfg, out specifiedTextBoxType))
                    {
                        mTypeOfTextBox = specifiedTextBoxType;
                    }
                    else
                    {
                        Log.LogErr("Invalid config value for TypeOfTextBox in {0}: {1}. Using TextBoxType.TextBlock instead.", ConfigKeyPath, typeOfTextBoxCfg);
                        mTypeOfTextBox = TextBoxType.TextBlock;
                    }
                }
                return mTypeOfTextBox.Value;
            }
            set
            {
                mTypeOfTextBox = value;
            }
        }

        public bool ClipShouldAddNewLines
        {
            get
            {
                if (mClipShouldAddNewLines == null)
                {
                    // Read from config once and cached; the default is true. An explicit set
                    // replaces the cached value.
                    mClipShouldAddNewLines = Cfg.GetBool(ConfigKeyPath, "ClipShouldAddNewLines", true);
                }
                return (bool)mClipShouldAddNewLines;
            }
            set
            {
                mClipShouldAddNewLines = value;
            }
        }

        /// <summary>
        /// The caption as it is to be rendered, clipped to the text box when one is used.
        /// </summary>
        public string DisplayedCaption
        {
            get
            {
                string retval = TextCaption;
                // The suggestion replaces the caption only when no real caption was ever set and
                // suggested text is enabled.
                if( mCaptionText == null && EnableSuggestedText)
                {
                    retval = SuggestedTextCaption;
                }

                // Without a text box, as decided by UseTextBoxRP, the caption is returned
                // unclipped.
                if (TextBoxRP != null)
                {
                    TextBoxRP.TypeOfTextBox = TypeOfTextBox;
                    // Line endings are normalised: every CR is removed, then each LF becomes CRLF.
                    // Both "a\r\nb" and "a\nb" become "a\r\nb".
                    string captionWithCRLF = retval.Replace("\r", "");
                    captionWithCRLF = captionWithCRLF.Replace("\n", "\r\n");
                    TextBoxRP.Text = captionWithCRLF;

                    TextBoxRP.ClipMeasurementBasis = TextBoxClipMeasurementBasis.ImaText;

                    //Convert max composed width and height to be the width and height of the clip
                    //The clip is in pt.s and is relative to rotation angle
                    float PT  = 12f; //font size in points
                    float FSP = 200f; //font size in points used by FontFamily.GetCellAscent and FontFamily.GetCellDescent
                    FontStyle fontStyle = FontStyle.Regular;
                    if (TextIsBold)
                    {
                        fontStyle |= FontStyle.Bold;
                    }
                    if (TextIsUnderline)
                    {
                        fontStyle |= FontStyle.Underline;
                    }
                    if (TextIsItalic)
                    {
                        fontStyle |= FontStyle.Italic;
                    }

                    double SP; //text spacing (line seperation) in pixels at screen resolution of 72 dpi when font size is PT
                    float TS; //text spacing (line seperation) in pixels at screen resolution of 72 dpi
                    // A large pixel-unit font is measured and then scaled down by SF to PT, so SP
                    // and TS describe line spacing at 12 pt. SP comes from the font's Height; TS
                    // comes from the cell ascent plus descent.
                    using (Font letterFont = new Font(TextFontName, FSP, fontStyle, GraphicsUnit.Pixel))
                    {
                        FontFamily fontFamily = letterFont.FontFamily;
                        float SF = PT / FSP; //scale factor from FSP to PT
                        SP = letterFont.Height * SF;
                        float cellAscent = (fontFamily.GetCellAscent(fontStyle) * FSP) / fontFamily.GetEmHeight(fontStyle);
                        float cellDescent = (fontFamily.GetCellDescent(fontStyle) * FSP) / fontFamily.GetEmHeight(fontStyle);
                        TS = (cellAscent + cellDescent) * SF; //text spacing (line seperation) in pixels
                    }
                    // TextSize is defined against the layer's longer side, so the letter height L
                    // scales from S.
                    double S = Math.Max(Width, Height); //long side of layer in pixels
                    double L = TextSize * S; //letterheight in pixels
                    double C = MaxComposedWidth * Width; //composed width of clip in pixels
                    double K = MaxComposedHeight * Height; //composed height of clip in pixels
                    // Dividing the clip by the letter height L gives its size in letter heights.
                    // Multiplying by SP turns that into points at a 12 pt font, so box and font
                    // keep the proportions they have on the layer.
                    double W = C / L * SP; //clip width in pt.s - this is also the composed width of the CTSTextBlockAgg
                    double H = K / L * SP; //clip height in pt.s - this is also the composed height of the CTSTextBlockAgg
                    // Example: Width 1000, Height 500, TextSize 0.05 gives L = 50. Limits 0.6 and
                    // 0.4 give C = 600 and K = 200. If SP and TS were both 14, then W = 168 and H
                    // = 56, and floor(56 / 14) = 4 lines. Max keeps at least one line when the box
                    // is shorter than one line spacing.
                    TextBoxRP.ClipMaxNumLines = Math.Max(1, (int) Math.Floor(H/TS)); //floor(H/TS) is max number of lines that can fit
                    // 72 points per inch: 168 pt becomes about 2.33 inches.
                    TextBoxRP.WidthInInches = (float)(W / 72);
                    TextBoxRP.HeightInInches = (float)(H / 72);
                    TextBoxRP.FontPointSize = PT;
                    TextBoxRP.FontName = TextFontName;
                    TextBoxRP.FontStyleBold = TextIsBold;
                    TextBoxRP.FontStyleItalic = TextIsItalic;
                    TextBoxRP.FontStyleUnderscore = TextIsUnderline;
                    TextBoxRP.FontStyleStrikeThrough = false;

                    TextBoxRP.ClipShouldAddNewLines = ClipShouldAddNewLines;

                    // The text as laid out and clipped by the box replaces the caption.
                    retval = TextBoxRP.DisplayableText;
                }
                return retval;
            }
        }

        /// <summary>
        /// Horizontal alignment of the text in the text box if it has been set by the TB Conversion feature. 
        /// Value will be null if not set.
        /// Only used for printer rendering.
        /// </summary>
        public LayeredTextHorizontalAlignment? HorizontalAlignment { get; set; }

        /// <summary>
        /// Vertical alignment of the text in the text box if it has been set by the TB Conversion feature. 
        /// Value will be null if not set.
        /// Only used for printer rendering.
        /// </summary>
        public LayeredTextVerticalAlignment? VerticalAlignment { get; set; }
        #endregion

        #region IBaseLayeredText Members

        #endregion

        #region IBaseLayeredObject Members
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // The transform name is set before the base identification runs.
            XformNames = new string[] { "LayeredText" };
            base.IdentifyTransforms(xformList, sourceRes, editExclusions);
        }

        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            int count = xformList.Count;
            for (int i = 0; i < count; i++)
            {
                ITransform xform = xformList.At(i);
                try
                {
                    // Only creative-text transforms are filled. The finally block releases each
                    // transform from At, whether it matched or not.
                    IImxCreativeTextComposeAgg3 ct = xform.Xform as IImxCreativeTextComposeAgg3;
                    // The caption sent is DisplayedCaption, which is already clipped when a text
                    // box is active.
                    if (ct != null)
                    {
                        // Populate the transforms with our data

                        ct.Caption = DisplayedCaption;
                        ct.Red = TextColor.R;
                        ct.Green = TextColor.G;
                        ct.Blue = TextColor.B;
                        ct.FontName = TextFontName;
                        // The justification crosses to the transform's enum by its numeric value.
                        ct.Justification = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification)TextJustification.Value;

                        ct.Bold = TextIsBold;
                        ct.Italic = TextIsItalic;
                        ct.Underline = TextIsUnderline;

                        //Set alignment only on new CT transform (newer versions of EngineLib)
                        //This is the only transform that can perform alignment, and TB Conversion 
                        // only happens in printer rendering, though, not kiosk rendering.
                        if (ct is IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2)
                        {
                            // Alignment is written only when the transform also implements the
                            // newer render interface. A null alignment is sent as NONE.
                            var ct2 = ct as IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2;
                            ct2.HorzAlignment = (int)ConvertToCTSHorizontalAlignment(HorizontalAlignment);
                            ct2.VertAlignment = (int)ConvertToCTSVerticalAlignment(VerticalAlignment);
                        }


                        // TextSize is stored as tramp data only when sourceRes is 0. The other
                        // keys are always written, and LoadFromImxTransform reads them back.
                        if (sourceRes == 0)
                        {
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("TextSize", TextSize);
                        }
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("SourceWidth", this.SourceWidth);
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("SourceHeight", this.SourceHeight);
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("Width", mWidth);
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("Height", mHeight);
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("ClipShouldAddNewLines", ClipShouldAddNewLines);
                        ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("TypeOfTextBox", TypeOfTextBox);

                        // A limit is stored only when positive. A zero limit leaves no key, so
                        // loading keeps whatever limit the object already had.
                        if (this.MaxComposedWidth > 0)
                        {
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("MaxComposedWidth", MaxComposedWidth);
                        }
                        if (this.MaxComposedHeight > 0)
                        {
                            ((IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData)ct).SetTrampData("MaxComposedHeight", MaxComposedHeight);
                        }
                    }
                }
                finally
                {
                    xform.Release();
                    xform = null;
                }
            }

            base.InitTransforms(xformList, sourceRes, editExclusions);
        }

        public override string GetSummary(int indentCount)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(base.GetSummary(indentCount));
            string ind = "";
            if (indentCount > 0)
            {
                // The same padding rule as the base summary: indentCount spaces, then four more.
                ind = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            ind += "    ";       //indent 4 chars more that caller

            sb.Append(ind);
            sb.Append("UseFixedTextSize = " + this.UseFixedTextSize.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TextCaption = " + this.TextCaption + "\n");

            sb.Append(ind);
            // Colour is written as "R,G,B" with no alpha. This is the format ConvertToROXObject,
            // GetEditOps and the loaders use.
            string strColor = TextColor.R.ToString() + ","
                           + TextColor.G.ToString() + ","
                           + TextColor.B.ToString();
            sb.Append("TextColor = " + strColor + "\n");

            sb.Append(ind);
            sb.Append("TextFontName = " + TextFontName + "\n");

            sb.Append(ind);
            sb.Append("TextJustification = " + this.TextJustification.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TextIsBold = " + TextIsBold.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TextIsItalic = " + TextIsItalic.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TextIsUnderline = " + TextIsUnderline.ToString() + "\n");

            sb.Append(ind);
            sb.Append("SuggestedTextCaption = " + SuggestedTextCaption + "\n");

            sb.Append(ind);
            sb.Append("EnableSuggestedText = " + EnableSuggestedText.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TextSize = " + TextSize.ToString() + "\n");

            sb.Append(ind);
            sb.Append("TypeOfTextBox = " + TypeOfTextBox.ToString() + "\n");

            sb.Append(ind);
            sb.Append("ClipShouldAddNewLines = " + ClipShouldAddNewLines.ToString() + "\n");

            sb.Append(ind);
            sb.Append("MaxComposedWidth = " + MaxComposedWidth.ToString() + "\n");

            sb.Append(ind);
            sb.Append("MaxComposedHeight = " + MaxComposedHeight.ToString() + "\n");

            sb.Append(ind);
            sb.Append("VerticalAlignment = " + (VerticalAlignment == null ? "null" : VerticalAlignment.Value.ToString()) + "\n");

            sb.Append(ind);
            sb.Append("HorizontalAlignment = " + (HorizontalAlignment == null ? "null" : HorizontalAlignment.Value.ToString()) + "\n");

            return sb.ToString();
        }

        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.OK;
            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }

                // TextCaption never returns null, so only the font name can make this check fail.
                if (TextCaption == null || TextFontName == null)
                {
                    err = ConversionErrorType.BadObject;
                    return null;
                }

                ROX.LayeredText retxml = new ROX.LayeredText();

                // The inherited resizable-object fields are nested inside the ROX object. err now
                // holds the base conversion's result.
                retxml.LayeredResizableObject = (ROX.LayeredResizableObject)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                retxml.UseFixedTextSize = this.UseFixedTextSize;
                retxml.Color = TextColor.R.ToString() + "," + TextColor.G.ToString() + "," + TextColor.B.ToString();
                // The raw field is saved rather than the getter, so a caption that was never set
                // is saved as null. Loading it back through TextCaption leaves it unset.
                retxml.Caption = mCaptionText;
                retxml.Font = TextFontName;
                retxml.Justification = this.TextJustification.ToString();
                retxml.SuggestedCaption = mSuggestedText;
                retxml.EnableSuggestedText = this.EnableSuggestedText;
                // Marking TextSize as specified makes LoadFromROXObject apply it.
                retxml.TextSizeSpecified = true;
                retxml.TextSize = TextSize;
                retxml.IsBold = TextIsBold;
                retxml.IsItalic = TextIsItalic;
                retxml.IsUnderline = TextIsUnderline;
                retxml.ClipShouldAddNewLines = ClipShouldAddNewLines;
                retxml.TypeOfTextBox = TypeOfTextBox.ToString();
                retxml.MaxComposedWidth = MaxComposedWidth;
                retxml.MaxComposedHeight = MaxComposedHeight;

                return retxml;
            }
            catch (Exception e)
            {
                // Any exception is logged, and the caller gets null with BadCart.
                Log.LogErr("Unexpected exception in LayeredBackgroundScene.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.BadCart;
            }

            return null;//Error
        }

        public override void DumpROXLabels()
        {
            base.DumpROXLabels();
        }

        public void LoadFromROXObject(ROX.LayeredText roxLayeredObject, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            base.LoadFromROXObject(roxLayeredObject.LayeredResizableObject, order, sessionData, tracker);

            // The colour must split into exactly three parts; otherwise the error is logged and
            // the current colour kept. A non-numeric part throws from Convert.ToInt32, and a value
            // outside 0 to 255 throws from Color.FromArgb.
            string[] colorsplit = roxLayeredObject.Color.Split(new string[] { COLOR_SEPARATOR }, StringSplitOptions.None);
            if (colorsplit.Length == 3)
            {
                TextColor = Color.FromArgb(System.Convert.ToInt32(colorsplit[0]), System.Convert.ToInt32(colorsplit[1]), System.Convert.ToInt32(colorsplit[2]));
            }
            else
            {
                Log.LogErr("LayeredText.LoadFromROXObject unable to retrieve text color");
            }

            // UseFixedTextSize is applied first, so the setters that follow re-measure under the
            // loaded mode.
            UseFixedTextSize = roxLayeredObject.UseFixedTextSize;
            // The caption is set before EnableSuggestedText, so the enable setter can see whether
            // a real caption exists.
            TextCaption = roxLayeredObject.Caption;
            TextFontName = roxLayeredObject.Font;
            TextJustification = new TextJustification(roxLayeredObject.Justification);
            SuggestedTextCaption = roxLayeredObject.SuggestedCaption;
            EnableSuggestedText = roxLayeredObject.EnableSuggestedText;
            TextIsBold = roxLayeredObject.IsBold;
            TextIsItalic = roxLayeredObject.IsItalic;
            TextIsUnderline = roxLayeredObject.IsUnderline;
            ClipShouldAddNewLines = roxLayeredObject.ClipShouldAddNewLines;
            // Enum.Parse throws on an unknown name. Unlike the config path, it has no fallback to
            // TextBlock.
            TypeOfTextBox = (TextBoxType)Enum.Parse(typeof(TextBoxType), roxLayeredObject.TypeOfTextBox);

            // When the saved object leaves TextSize unspecified, the size already held is kept.
            if (roxLayeredObject.TextSizeSpecified)
            {
                TextSize = roxLayeredObject.TextSize;
            }
            // The limits come last. SetMaxComposedWidthAndHeight re-measures when both are
            // positive or both are zero, now with every text property loaded.
            SetMaxComposedWidthAndHeight(roxLayeredObject.MaxComposedWidth, roxLayeredObject.MaxComposedHeight);
        }
        #endregion IBaseLayeredObject Members

        #region IConvertToEditOps Members

        public ROX.EditOp[] GetEditOps()
        {
            // Builds nineteen operations, one per editable property. Their names match the
            // branches of SetParameter, so the list can be replayed through it. Numbers are
            // formatted with ToString and parsed back with Double.Parse, and both use the current
            // culture.
            List<ROX.EditOp> ret = new List<ROX.EditOp>();

            ROX.EditOp eo = null;
            eo = new ROX.EditOp();
            eo.Name = "IsBold";
            eo.Value = TextIsBold.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "IsItalic";
            eo.Value = TextIsItalic.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "IsUnderline";
            eo.Value = TextIsUnderline.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "ClipShouldAddNewLines";
            eo.Value = ClipShouldAddNewLines.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "TypeOfTextBox";
            eo.Value = TypeOfTextBox.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "UseFixedTextSize";
            eo.Value = UseFixedTextSize.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "Caption";
            // TextCaption is used, so a caption that was never set is sent as the empty default.
            eo.Value = TextCaption.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "Font";
            eo.Value = TextFontName.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "TextSize";
            eo.Value = TextSize.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "MaxComposedWidth";
            eo.Value = MaxComposedWidth.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "MaxComposedHeight";
            eo.Value = MaxComposedHeight.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "Color";
            eo.Value = TextColor.R.ToString() + "," + TextColor.G.ToString() + "," + TextColor.B.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "ComposedWidth";
            eo.Value = ComposedWidth.ToString();
            ret.Add(eo);


            eo = new ROX.EditOp();
            eo.Name = "ComposedHeight";
            eo.Value = ComposedHeight.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "XLocation";
            eo.Value = XLocation.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "YLocation";
            eo.Value = YLocation.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "Rotation";
            eo.Value = RotationAngle.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "ScaleFactor";
            eo.Value = ScaleFactor.ToString();
            ret.Add(eo);

            eo = new ROX.EditOp();
            eo.Name = "Justification";
            eo.Value = this.TextJustification.ToString();
            ret.Add(eo);

            ROX.EditOp[] retarray = ret.ToArray();
            return retarray;
        }

        public void SetParameter(string paramName, string paramValue)
        {
            // Names match case-sensitively, and an unknown name throws. Malformed values throw
            // from the Parse calls or from the colour check.
            if (paramName == "UseFixedTextSize")
            {
                UseFixedTextSize = Boolean.Parse(paramValue);
            }
            else if (paramName == "Caption")
            {
                TextCaption = paramValue;
            }
            else if (paramName == "Color")
            {
                string[] colorsplit = paramValue.Split(new string[] { COLOR_SEPARATOR }, StringSplitOptions.None);

                if (colorsplit.Length == 3)
                {
                    TextColor = Color.FromArgb(System.Convert.ToInt32(colorsplit[0]), System.Convert.ToInt32(colorsplit[1]), System.Convert.ToInt32(colorsplit[2]));
                }
                else
                {
                    throw new Exception("paramValue \"" + paramValue + "\" passed to LayeredText.SetParameter" +
                        " is not a recognized color");
                }

            }
            else if (paramName == "Font")
            {
                TextFontName = paramValue;
            }
            else if (paramName == "ComposedWidth")
            {
                // These go through the overriding setters, so stretching the composed size also
                // re-derives the text size.
                ComposedWidth = Double.Parse(paramValue);
            }
            else if (paramName == "ComposedHeight")
            {
                ComposedHeight = Double.Parse(paramValue);
            }
            else if (paramName == "XLocation")
            {
                XLocation = Double.Parse(paramValue);
            }
            else if (paramName == "YLocation")
            {
                YLocation = Double.Parse(paramValue);
            }
            else if (paramName == "Rotation")
            {
                RotationAngle = Double.Parse(paramValue);
            }
            else if (paramName == "ScaleFactor")
            {
                ScaleFactor = Double.Parse(paramValue);
            }
            else if (paramName == "Justification")
            {
                TextJustification = new TextJustification(paramValue);
            }
            else if (paramName == "TextSize")
            {
                TextSize = Double.Parse(paramValue);
            }
            else if (paramName == "IsBold")
            {
                TextIsBold = Boolean.Parse(paramValue);
            }
            else if (paramName == "IsItalic")
            {
                TextIsItalic = Boolean.Parse(paramValue);
            }
            else if (paramName == "IsUnderline")
            {
                TextIsUnderline = Boolean.Parse(paramValue);
            }
            else if (paramName == "MaxComposedWidth")
            {
                // Each limit is changed alone by passing the other's current value. Whether the
                // layer re-measures follows SetMaxComposedWidthAndHeight's both-positive or
                // both-zero rule.
                SetMaxComposedWidthAndHeight(Double.Parse(paramValue), MaxComposedHeight);
            }
            else if (paramName == "MaxComposedHeight")
            {
                SetMaxComposedWidthAndHeight(MaxComposedWidth, Double.Parse(paramValue));
            }
            else if (paramName == "ClipShouldAddNewLines")
            {
                ClipShouldAddNewLines = Boolean.Parse(paramValue);
            }
            else if (paramName == "TypeOfTextBox")
            {
                TypeOfTextBox = (TextBoxType)Enum.Parse(typeof(TextBoxType), paramValue);
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to LayeredText.SetParameter");
            }
        }
        #endregion

        #region ILoadFromImxTransform Members

        /// <summary>
        /// While this is true, InitConditionalAttributes skips deriving dimensions and only marks
        /// the read-only attributes as initialised.
        /// </summary>
        public bool IsLoadingFromChain { get; set; }

        public void LoadFromImxTransform(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            // Works in reverse of InitTransforms. A transform that is not a creative-text
            // transform is rejected with an exception naming its label.
            IImxCreativeTextComposeAgg3 ct = xform as IImxCreativeTextComposeAgg3;
            if (ct == null)
            {
                throw new Exception("LayeredText.LoadFromImxTransform failed to load from the xform labeled \"" + xform.Label + "\"");
            }
            TextCaption = ct.Caption;
            System.Drawing.Color color = System.Drawing.Color.FromArgb((int)ct.Red, (int)ct.Green, (int)ct.Blue);
            TextColor = color;
            TextFontName = ct.FontName;
            TextJustification = new TextJustification((int)ct.Justification);
            TextIsBold = ct.Bold;
            TextIsItalic = ct.Italic;
            TextIsUnderline = ct.Underline;
            IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2 ct2;
            if (ct is IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2)
            {
                ct2 = ct as IMXDIWTEXTRENDERCOMPOSEAGGLib.IImxTextRenderComposeAgg2;
                this.VerticalAlignment = ConvertFromCTSVerticalAlignment((TextVertAlignment)ct2.VertAlignment);
                this.HorizontalAlignment = ConvertFromCTSHorizontalAlignment((TextHorzAlignment)ct2.HorzAlignment);
            }
            // Composed size is set before the tramp TextSize is read. When a stored size exists,
            // it replaces the one that the ComposedWidth and ComposedHeight setters derived.
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite icomp = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite)ct;
            ComposedWidth = icomp.ComposedWidth;
            ComposedHeight = icomp.ComposedHeight;

            // Each optional key is probed with ContainsKey before GetTrampData. A missing key or a
            // null value leaves the current property value.
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData trampData = ct as IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData;
            bool trampDataFound = false;
            trampData.ContainsKey("TextSize", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("TextSize", out temp);
                if (temp != null)
                {
                    TextSize = (double)temp;
                }
            }
            trampDataFound = false;
            trampData.ContainsKey("ClipShouldAddNewLines", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("ClipShouldAddNewLines", out temp);
                if (temp != null)
                {
                    ClipShouldAddNewLines = (bool)temp;
                }
            }
            trampDataFound = false;
            trampData.ContainsKey("TypeOfTextBox", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("TypeOfTextBox", out temp);
                if (temp != null)
                {
                    TypeOfTextBox = (TextBoxType)temp;
                }
            }
            trampDataFound = false;
            trampData.ContainsKey("MaxComposedWidth", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("MaxComposedWidth", out temp);
                if (temp != null)
                {
                    // The limits are assigned to the properties directly, which skips the
                    // re-measure in SetMaxComposedWidthAndHeight.
                    MaxComposedWidth = (double)temp;
                }
            }
            trampDataFound = false;
            trampData.ContainsKey("MaxComposedHeight", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("MaxComposedHeight", out temp);
                if (temp != null)
                {
                    MaxComposedHeight = (double)temp;
                }
            }
            trampDataFound = false;

            XLocation = icomp.XLocation;
            YLocation = icomp.YLocation;
            IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation irot = (IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation)icomp;
            RotationAngle = irot.RotationAngle;

            SuggestedTextCaption = null;    // Suggested text is always null in baked output
            // The flag is disabled after the suggestion is cleared, so the caption in mPieceOfText
            // is put back to the loaded caption.
            EnableSuggestedText = false;
            
            GetSourceDimensions(xform);

            // In baked output new changes (cropping to our approximation of chassis-allowed chain size)
            // can result in a success but width in chain size of 0. Since we really can't have the original source
            // width and height be 0, retrieve them from trampdata if they are there. Text case 87887
            trampDataFound = false;
            // Tramp Width and Height, when present, override what GetSourceDimensions produced.
            // Any dimension that is still zero falls back to SourceWidth or SourceHeight.
            trampData.ContainsKey("Width", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("Width", out temp);
                if (temp != null)
                {
                    mWidth = (double)temp;
                }
            }
            if (mWidth == 0)
            {
                mWidth = SourceWidth;
            }
            trampDataFound = false;
            trampData.ContainsKey("Height", ref trampDataFound);
            if (trampDataFound)
            {
                object temp = null;
                trampData.GetTrampData("Height", out temp);
                if (temp != null)
                {
                    mHeight = (double)temp;
                }
            }
            if (mHeight == 0)
            {
                mHeight = SourceHeight;
            }
        }
        #endregion

        #region ILayeredTextHelper Members

        public double ConvertToTextSize(int fontSizeInPts, double widthInInches, double heightInInches)
        {
            // Both helpers measure with the layer's current font name.
            return Velneto.RetailPlatform.Imaging.Common.ImagingHelperFuncs.ConvertToTextSize(TextFontName, fontSizeInPts, widthInInches, heightInInches);
        }

        public int ConvertToFontSizeInPoints(double textSize, double widthInInches, double heightInInches)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImagingHelperFuncs.ConvertToFontSizeInPoints(TextFontName, textSize, widthInInches, heightInInches);
        }

        public void SetTextAlignmentToJustification(Roi region)
        {
            // The justification's text must name a LayeredTextHorizontalAlignment member, matched
            // case-insensitively, or Enum.Parse throws. Vertical placement is always centred.
            var textHorzAlignment = (LayeredTextHorizontalAlignment)(Enum.Parse(typeof(LayeredTextHorizontalAlignment), TextJustification.ToString(), true));
            SetTextAlignment(region, textHorzAlignment, LayeredTextVerticalAlignment.Center);
        }

        /// <summary>
        /// Set the layer location on the page based on layer width & height and 
        /// the region in which it will be placed according to the given alignment 
        /// parameters and the layer's justification.
        /// </summary>
        /// <param name="region">The region rectangle to place the layer in.</param>
        /// <param name="horizontalAlign">Horizontal alignment to use.</param>
        /// <param name="verticalAlign">Vertical alignment to use.</param>
        public void SetTextAlignment(Roi region, LayeredTextHorizontalAlignment horizontalAlign, LayeredTextVerticalAlignment verticalAlign)
        {
            // Clearing both alignments means InitTransforms sends NONE, and placement rests only
            // on the location set below.
            this.HorizontalAlignment = null;
            this.VerticalAlignment = null;

            switch (horizontalAlign)
            {
                case LayeredTextHorizontalAlignment.Left:
                    XLocation = region.XLoc;
                    break;
                case LayeredTextHorizontalAlignment.Right:
                    // Example: region XLoc 0.1, Width 0.5, ComposedWidth 0.2. Right gives 0.1 +
                    // 0.3 = 0.4 and Center gives 0.1 + 0.15 = 0.25. Results are rounded to six
                    // decimals; the default branch treats any other value as Center.
                    XLocation = Math.Round(region.XLoc + (region.Width - ComposedWidth), 6);
                    break;
                case LayeredTextHorizontalAlignment.Center:
                default:
                    XLocation = Math.Round(region.XLoc + (region.Width - ComposedWidth) / 2.0d, 6);
                    break;
            }
            switch (verticalAlign)
            {
                case LayeredTextVerticalAlignment.Top:
                    YLocation = region.YLoc;
                    break;
                case LayeredTextVerticalAlignment.Bottom:
                    YLocation = Math.Round(region.YLoc + (region.Height - ComposedHeight), 6);
                    break;
                case LayeredTextVerticalAlignment.Center:
                default:
                    YLocation = Math.Round(region.YLoc + (region.Height - ComposedHeight) / 2.0d, 6);
                    break;
            }
        }
        #endregion

        #region LayeredResizableObject Members
        /// <summary>
        /// Changing the source recomputes the composed size when a fixed text size is used
        /// </summary>
        public override object Source
        {
            get
            {
                return base.Source;
            }
            set
            {
                // Only when the source changes are we going to do anything special
                if (this.Source != value)
                {
                    // Re-measuring happens only on a real change of source and only under fixed
                    // text size.
                    base.Source = value;
                    if (this.UseFixedTextSize)
                    {
                        RecomputeComposedWidthAndHeight();
                    }
                }
            }
        }

        public override double ScaleFactor
        {
            get
            {
                return base.ScaleFactor;
            }
            set
            {
                // After scaling, the text size is re-derived from the new composed height. It is
                // written straight to mPieceOfText, bypassing the TextSize setter and its
                // re-measure.
                base.ScaleFactor = value;

                mPieceOfText.TextSize = this.TextSizeFromComposedWidthAndHeight;
            }
        }

        public override System.Drawing.Image GetImageForEditor(int editorMaxSize)
        {
            System.Drawing.Image retval = base.GetImageForEditor(editorMaxSize);
            return retval;
        }

        public override double ComposedWidth
        {
            get
            {
                return base.ComposedWidth;
            }
            set
            {
                // Stretching keeps the composed size as given and fits the text size to it, rather
                // than re-measuring.
                base.ComposedWidth = value;

                // Synch them up so when "Flip" button cycles them correctly
                mPieceOfText.TextSize = this.TextSizeFromComposedWidthAndHeight;
            }
        }

        public override double ComposedHeight
        {
            get
            {
                return base.ComposedHeight;
            }
            set
            {
                base.ComposedHeight = value;

                // Synch them up so when "Flip" button cycles them correctly
                mPieceOfText.TextSize = this.TextSizeFromComposedWidthAndHeight;
            }
        }
        #endregion

        #region Non-public methods
        protected override void WeakCloneMembers(ILayeredObject clone)
        {
            base.WeakCloneMembers(clone);
            ((ILayeredText)clone).UseFixedTextSize = this.UseFixedTextSize;
            ((ILayeredText)clone).TextCaption = mCaptionText;
            ((ILayeredText)clone).TextColor = TextColor;
            ((ILayeredText)clone).TextFontName = TextFontName;
            ((ILayeredText)clone).TextSize = TextSize;
            ((ILayeredText)clone).TextJustification = TextJustification;
            ((ILayeredText)clone).TextIsBold = TextIsBold;
            ((ILayeredText)clone).TextIsUnderline = TextIsUnderline;
            ((ILayeredText)clone).TextIsItalic = TextIsItalic;
            ((ILayeredText)clone).ClipShouldAddNewLines = ClipShouldAddNewLines;
            ((ILayeredText)clone).TypeOfTextBox = TypeOfTextBox;
            ((ILayeredText)clone).SetMaxComposedWidthAndHeight(MaxComposedWidth, MaxComposedHeight);
            ((ILayeredText)clone).SuggestedTextCaption = mSuggestedText;
            ((ILayeredText)clone).EnableSuggestedText = this.EnableSuggestedText;
            ((ILayeredText)clone).VerticalAlignment = this.VerticalAlignment;
            ((ILayeredText)clone).HorizontalAlignment = this.HorizontalAlignment;
        }

        private bool UseTextBoxRP
        {
            get
            {
                // Text box mode needs both limits positive and fixed text size on.
                return MaxComposedWidth > 0 && MaxComposedHeight > 0 && UseFixedTextSize;
            }
        }

        // Null if UseTextBoxRP is false
        private ITextBox TextBoxRP
        {
            get
            {
                if (!UseTextBoxRP)
                {
                    return null;
                }

                // The box is created on first use. Because the field is not serialized, it is
                // created again after deserialization.
                if (mTextBoxRP == null)
                {
                    mTextBoxRP = new TextBoxRP();
                }

                return mTextBoxRP;
            }
        }

        // Calculate text size when setting composed width and height (i.e. stretching)
        // be smart even if NumLines is 0
        private double TextSizeFromComposedWidthAndHeight
        {
            get
            {
                // Converts the per-line share of Height into a share of the long side. Example:
                // ComposedHeight 0.3 over 2 lines gives 0.15. With Width 1000 and Height 500, that
                // becomes 0.15 × 500 / 1000 = 0.075. A portrait or square layer keeps 0.15. Zero
                // lines counts as one.
                int numLines = mPieceOfText.NumLines > 0 ? mPieceOfText.NumLines : 1;
                double retval = ComposedHeight / numLines;
                if (this.Width > this.Height)
                {
                    retval = ((double)ComposedHeight / (double)numLines) * Height / Width;
                }
                return retval;
            }
        }

        // Only needs to be called when Caption, Font, Source, or TextSize has changed
        // and when needed UseFixedTextSize
        private void RecomputeComposedWidthAndHeight()
        {
            // Zero dimensions, which happen when there is no source yet, leave the composed size
            // unchanged. This also avoids dividing by zero in the normalisation below.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            // Measurement uses DisplayedCaption, so in text box mode the clipped text is what gets
            // measured. CalculateAspectRatio must run after the caption changes and before
            // measuring.
            mPieceOfText.mCaption = DisplayedCaption;
            mPieceOfText.CalculateAspectRatio();

            double bogusWidth, bogusHeight;
            this.GetUnRotatedNormalizedTextWidthAndHeightOfAllLines(mPieceOfText, out bogusWidth, out bogusHeight);

            // The base setters are used so that the overrides here do not re-derive TextSize from
            // the size that was just measured.
            base.ComposedWidth = bogusWidth;
            base.ComposedHeight = bogusHeight;
        }

        // Only to be called by RecomputeComposedWidthAndHeight
        private void GetUnRotatedNormalizedTextWidthAndHeightOfAllLines(PieceOfText pot, out double width, out double height)
        {
            double imgWidth = Width, imgHeight = Height;
            double wid, hei;
            GetUnrotatedNonNormalizedTextWidthAndHeightOfAllLines(pot, out wid, out hei);
            // Pixel sizes are divided by the layer size to get fractions. Example: 300 by 150 px
            // on a 1000 by 500 layer gives 0.3 by 0.3.
            width = wid / imgWidth;
            height = hei / imgHeight;
        }

        // Only to be called by RecomputeComposedWidthAndHeight
        private void GetUnrotatedNonNormalizedTextWidthAndHeightOfAllLines(PieceOfText pot, out double width, out double height)
        {
            // Fix for CustomerCare issue #82837
            width = 0;
            height = 0;

            // Text is blank, so need to measure using a dummy caption
            if (pot == null || pot.NoCaption)
            {
                // Don't modify the passed in object!
                PieceOfText copy_pot = new PieceOfText(pot);
                // A blank caption is measured through a copy that uses the suggestion, or a single
                // space, so an empty layer still gets a measurable box.
                if (EnableSuggestedText && !String.IsNullOrEmpty(mSuggestedText))
                {
                    copy_pot.mCaption = mSuggestedText;
                }
                else
                {
                    copy_pot.mCaption = " ";
                }
                copy_pot.CalculateAspectRatio();

                // Example: on a 1000 by 500 layer with TextSize 0.05, one line is 50 px. Three
                // lines are 150 px, and an aspect ratio of 2.0 gives 300 px of width.
                height = this.NonNormalizedHeightOfOneLine(copy_pot) * copy_pot.NumLines;
                width = height * copy_pot.mAspectRatio;
                return;
            }

            height = this.NonNormalizedHeightOfOneLine(pot) * pot.NumLines;
            width = height * pot.mAspectRatio;
        }

        // Only to be called by GetUnrotatedNonNormalizedTextWidthAndHeightOfAllLines
        private double NonNormalizedHeightOfOneLine(PieceOfText pot)
        {
            // By definition TextSize is based on Max of Width, Height
            double imgWidth = this.Width, imgHeight = this.Height, height = 0;
            // TextSize applies to the longer side: 1000 × 0.05 = 50 px for a 1000 by 500 layer.
            if (imgWidth > imgHeight)
            {
                height = imgWidth * pot.TextSize;
            }
            else
            {
                height = imgHeight * pot.TextSize;
            }

            return height;
        }
        #endregion

        #region Helpers
        // Explicit conversions from types TextBoxTextVertical/HorizontalAlignment to LayeredTextVertical/HorizontalAlignment
        // called conversion functions now to avoid potential for subtle errors since System.Nullable types come into it. Card 33875.
        public static LayeredTextHorizontalAlignment? ConvertFromTextBoxHorizontalAlignment(TextBoxTextHorizontalAlignment? horzAlignment)
        {
            if (horzAlignment != null)
            {
                // None maps to null, null maps to null, and any unlisted value throws.
                switch (horzAlignment.Value)
                {
                    case TextBoxTextHorizontalAlignment.Left: return LayeredTextHorizontalAlignment.Left;
                    case TextBoxTextHorizontalAlignment.Center: return LayeredTextHorizontalAlignment.Center;
                    case TextBoxTextHorizontalAlignment.Right: return LayeredTextHorizontalAlignment.Right;
                    case TextBoxTextHorizontalAlignment.None: return null;
                }
                throw new Exception("cannot map text box horizontal alignment " + horzAlignment.ToString());
            }
            else
            {
                return null;
            }
        }

        public static LayeredTextVerticalAlignment? ConvertFromTextBoxVerticalAlignment(TextBoxTextVerticalAlignment? vertAlignment)
        {
            if (vertAlignment != null)
            {
                switch (vertAlignment.Value)
                {
                    case TextBoxTextVerticalAlignment.Top: return LayeredTextVerticalAlignment.Top;
                    case TextBoxTextVerticalAlignment.Center: return LayeredTextVerticalAlignment.Center;
                    case TextBoxTextVerticalAlignment.Bottom: return LayeredTextVerticalAlignment.Bottom;
                    case TextBoxTextVerticalAlignment.None: return null;
                }
                throw new Exception("cannot map text box vertical alignment " + vertAlignment.ToString());
            }
            else
            {
                return null;
            }
        }

        public static TextBoxTextHorizontalAlignment? ConvertToTextBoxHorizontalAlignment(LayeredTextHorizontalAlignment? horzAlignment)
        {
            if (horzAlignment != null)
            {
                // This direction has no None case. Null comes back as null, and any unlisted value
                // throws.
                switch (horzAlignment.Value)
                {
                    case LayeredTextHorizontalAlignment.Left: return TextBoxTextHorizontalAlignment.Left;
                    case LayeredTextHorizontalAlignment.Center: return TextBoxTextHorizontalAlignment.Center;
                    case LayeredTextHorizontalAlignment.Right: return TextBoxTextHorizontalAlignment.Right;
                }
                throw new Exception("cannot map layered text horizontal alignment " + horzAlignment.ToString());
            }
            else
            {
                return null;
            }
        }

        public static TextBoxTextVerticalAlignment? ConvertToTextBoxVerticalAlignment(LayeredTextVerticalAlignment? vertAlignment)
        {
            if (vertAlignment != null)
            {
                switch (vertAlignment.Value)
                {
                    case LayeredTextVerticalAlignment.Top: return TextBoxTextVerticalAlignment.Top;
                    case LayeredTextVerticalAlignment.Center: return TextBoxTextVerticalAlignment.Center;
                    case LayeredTextVerticalAlignment.Bottom: return TextBoxTextVerticalAlignment.Bottom;
                }
                throw new Exception("cannot map layered text vertical alignment " + vertAlignment.ToString());
            }
            else
            {
                return null;
            }
        }

        public static TextHorzAlignment ConvertToCTSHorizontalAlignment(LayeredTextHorizontalAlignment? horzAlignment)
        {
            if (horzAlignment != null)
            {
                // Center maps to MIDDLE, null maps to NONE, and any unlisted value throws.
                switch (horzAlignment.Value)
                {
                    case LayeredTextHorizontalAlignment.Left: return TextHorzAlignment.LEFT;
                    case LayeredTextHorizontalAlignment.Center: return TextHorzAlignment.MIDDLE;
                    case LayeredTextHorizontalAlignment.Right: return TextHorzAlignment.RIGHT;
                }
                throw new Exception("cannot map layered text horizontal alignment " + horzAlignment.ToString());
            }
            else
            {
                return TextHorzAlignment.NONE;
            }
        }

        public static TextVertAlignment ConvertToCTSVerticalAlignment(LayeredTextVerticalAlignment? vertAlignment)
        {
            if (vertAlignment != null)
            {
                // Top maps to ABOVE and Bottom to BELOW. Null maps to NONE, and any unlisted value
                // throws.
                switch (vertAlignment.Value)
                {
                    case LayeredTextVerticalAlignment.Top: return TextVertAlignment.ABOVE;
                    case LayeredTextVerticalAlignment.Center: return TextVertAlignment.MIDDLE;
                    case LayeredTextVerticalAlignment.Bottom: return TextVertAlignment.BELOW;
                }
                throw new Exception("cannot map layered text vertical alignment " + vertAlignment.ToString());
            }
            else
            {
                return TextVertAlignment.NONE;
            }
        }

        public static LayeredTextHorizontalAlignment? ConvertFromCTSHorizontalAlignment(TextHorzAlignment horzAlignment)
        {
            // The inverse of ConvertToCTSHorizontalAlignment: NONE comes back as null, and any
            // unlisted value throws.
            switch (horzAlignment)
            {
                case TextHorzAlignment.LEFT: return LayeredTextHorizontalAlignment.Left;
                case TextHorzAlignment.MIDDLE: return LayeredTextHorizontalAlignment.Center;
                case TextHorzAlignment.RIGHT: return LayeredTextHorizontalAlignment.Right;
                case TextHorzAlignment.NONE: return null;
            }
            throw new Exception("cannot map layered text horizontal alignment " + horzAlignment.ToString());
        }

        public static LayeredTextVerticalAlignment? ConvertFromCTSVerticalAlignment(TextVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case TextVertAlignment.ABOVE: return LayeredTextVerticalAlignment.Top;
                case TextVertAlignment.MIDDLE: return LayeredTextVerticalAlignment.Center;
                case TextVertAlignment.BELOW: return LayeredTextVerticalAlignment.Bottom;
                case TextVertAlignment.NONE: return null;
                
            }
            throw new Exception("cannot map layered text vertical alignment " + vertAlignment.ToString());
        }
        #endregion

        #region Member Variables - non-public constants
        private const string DEFAULT_CAPTION = "";
        private const string DEFAULT_FONT = "Arial";
        /// <summary>
        /// Separates R, G and B in the colour strings used by ROX, the edit operations and
        /// SetParameter.
        /// </summary>
        internal const string COLOR_SEPARATOR = ",";
        private const int DEFAULT_FONT_SIZE = 12;
        #endregion

        #region Member Variables - non-public fields
        // Not transmitted
        private string mCaptionText = null;     //if null, return default
        /// <summary>
        /// The suggestion's setter stores null as the empty default. ConvertToROXObject saves this
        /// raw field.
        /// </summary>
        private string mSuggestedText = null;
        private bool mEnableSuggestedText = false;

        // Not transmitted
        private bool? mUseFixedTextSize = null;    // This property influences which strategy is used to scale/stretch
        /// <summary>
        /// Null means the config setting has not been read yet. The TypeOfTextBox getter fills and
        /// caches it.
        /// </summary>
        private TextBoxType? mTypeOfTextBox = null;

        // Not transmitted
        private bool? mClipShouldAddNewLines = null;
        /// <summary>
        /// Created lazily through TextBoxRP and only used in text box mode. Being NonSerialized, it
        /// comes back null after deserialization.
        /// </summary>
        [NonSerialized]
        private ITextBox mTextBoxRP = null;     // Only to be used for "flipping"

        // Transmitted
        private PieceOfText mPieceOfText = new PieceOfText(); //Always exists; the entire aspect ratio mechanics are thus replaced by this field's
        #endregion
    }
}
