using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Drawing;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.Common
{
    public class CalendarGridMetadata
    {
        public bool AcceptsUserImages { get; set; }
        public bool AcceptsUserText { get; set; }
        public double TitleHeightPercent { get; set; }
        public double DaysOfWeekHeaderHeightPercent { get; set; }
        public double XSpacingPercent { get; set; }
        public double YSpacingPercent { get; set; }
        public double DateTextWidthPercent { get; set; }
        public double DateTextHeightPercent { get; set; }
        public Int32 Dpi { get; set; }
        public Boolean Gridlines { get; set; }
        public Int32 GridLineThicknessInPixels { get; set; }
    }
    [Serializable]
    public abstract class BasePieceOfText: ICloneable
    {
        // prechopped version of one-line caption.  use TextWidget.Caption property to set this value, which over-rides the prechopping...
        public string   mCaption;
        // used to look up default font/size information, and may be updated by holereference object
        public TextCharacteristicData mDefaults;
        // given an index (~16 bits) into TextCharacteristicData list 
        public int      mFontIndex;
        // index (~16 bits) into TextCharacteristicData color list
        public int      mColorIndex;
        // angle for opentype text
        public double   mRotationAngle;
        // justification (left, right, centered) of text
        public TextJustification mTextJustification;
        // text is bold
        public Boolean IsBold { get; set; }
        // text is italic
        public Boolean IsItalic { get; set; }
        // text is underline
        public Boolean IsUnderline { get; set; }
        // fill color for text bounding box
        public Color BgFillColor { get; set; }
        // opacity of fill color
        public double BgFillOpacity { get; set; }

        /// <summary>
        /// Default constructor gets text characteristic data from server config, so that
        /// first time this plugin is run we can "fake out" an initial data setting set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BasePieceOfText(TextCharacteristicData textCharacteristics)
        {
            mDefaults         = new TextCharacteristicData(textCharacteristics);
            mFontIndex        = mDefaults.DefaultFontIndex;
            mColorIndex       = mDefaults.DefaultColorIndex;
            mTextJustification= mDefaults.DefaultJustification;
            IsBold            = mDefaults.IsBoldDefault;
            IsItalic          = mDefaults.IsItalicDefault;
            IsUnderline       = mDefaults.IsUnderlineDefault;
            BgFillColor       = mDefaults.BgFillColorDefault;
            BgFillOpacity     = mDefaults.BgFillOpacityDefault;

            if (mFirstInstance)
            {
                mFirstInstance = false;

                bool cloneValues = Cfg.GetBool(TextCharacteristicData.ConfigPath, "CloneAttributes", false);
                mFontIndexCarriesOver  = cloneValues;
                mColorIndexCarriesOver = cloneValues;
            }
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BasePieceOfText(BasePieceOfText orig)
        {
            mCaption= orig.mCaption;       // strings are immutable, so no need to instantiate a new string
            mDefaults   = new TextCharacteristicData(orig.mDefaults);
            mFontIndex  = orig.mFontIndex;
            mColorIndex = orig.mColorIndex;
            mRotationAngle= orig.mRotationAngle;
            mTextJustification = new TextJustification(orig.mTextJustification);
            IsBold       = orig.IsBold;
            IsUnderline  = orig.IsUnderline;
            IsItalic     = orig.IsItalic;
            BgFillColor  = orig.BgFillColor;
            BgFillOpacity= orig.BgFillOpacity;
        }

        // carry-over logic for font index and color index
        public static bool FontIndexCarriesOver { get { return mFontIndexCarriesOver; } }
        public static bool ColorIndexCarriesOver { get { return mColorIndexCarriesOver; } }

        // for consistency...
        public static bool RotationCarriesOver { get { return mRotationCarriesOver; } }
        public static bool JustificationCarriesOver { get { return mJustificationCarriesOver; } }
        public static bool IsBoldCarriesOver { get { return mIsBoldCarriesOver; } }
        public static bool IsItalicCarriesOver { get { return mIsItalicCarriesOver; } }
        public static bool IsUnderlineCarriesOver { get { return mIsUnderlineCarriesOver; } }
        public static bool BgFillColorCarriesOver { get { return mBgFillColorCarriesOver; } }
        public static bool BgFillOpacityCarriesOver { get { return mBgFillOpacityCarriesOver; } }

        /// <summary>
        /// Accessor boolean that can tell whether or not this PieceOfText has no caption.  I.e., will give no update
        /// to domination in this area.
        /// </summary>
        public bool NoCaption { get { return mCaption == null || mCaption.Length == 0; } }

        /// <summary>
        /// Accessor boolean that can tell whether or not this PieceOfText has a caption.  I.e., will give domination
        /// to its area.
        /// </summary>
        public bool HasCaption { get { return mCaption != null && mCaption.Length > 0; } }

        /// <summary>
        /// Returns the "word-wrapped" caption, but ignoring the word-wrapping, thus
        /// only counting "real" lines of text, without wasting effort dealing with any
        /// unused space at the end of the image or within a caption dimmension.
        /// </summary>
        public int NumLines { get { return CountLines(mCaption); } }

        /// <summary>
        /// Counts the number of lines in the passed in string.  Limit is IntMax.
        /// </summary>
        public int CountLines(string caption)
        {
            if (caption == null)
                return 0;
            if (caption.Length == 0)
                return 0;

            int count = 1;
            int index = 0;
            int nextIndex = caption.IndexOf('\n', index);
            while (nextIndex >= 0)
            {
                count++;
                index = nextIndex + 1;
                if (index >= caption.Length)
                    break;
                nextIndex = caption.IndexOf('\n', index);
            }
            return count;
        }

        static readonly char[] mLineSeparator = new char[] { '\n' };

        public string FontName
        {
            get { return mDefaults.FontName(mFontIndex); }
            set { mFontIndex = mDefaults.GetFontIndex(value); }
        }

        public Color TextColor
        {
            get { return mDefaults.TextColor(mColorIndex); }
            set { mColorIndex = mDefaults.GetColorIndex(value); }
        }

        public virtual void SetCtsTextHoleReference(CtsTextHoleReference holeRef)
        {
            mDefaults = new TextCharacteristicData(mDefaults, holeRef);
            holeRef = mDefaults.TextHoleReference;
            if (holeRef != null)
            {
                if (holeRef.FoundTextHole)
                {
                    if (holeRef.FontName != null)
                        FontName = holeRef.FontName;
                    TextColor = holeRef.TextColor;
                    mRotationAngle = 0.0; // use this default if not supplied
                    if (holeRef.Justification != null)
                        mTextJustification = new TextJustification(holeRef.Justification.Value);
                    IsBold = holeRef.IsBold;
                    IsItalic = holeRef.IsItalic;
                    IsUnderline = holeRef.IsUnderline;
                    BgFillColor = holeRef.BgFillColor;
                    BgFillOpacity = holeRef.BgFillOpacity;
                }
            }
        }

        /// <summary>
        /// Computes the aspect ratio (Width/Height) of the specified string with the specified font attributes.
        /// </summary>
        /// <param name="caption">Caption to compute aspect ratio for</param>
        /// <param name="isBold">True if text is bold</param>
        /// <param name="isUnderline">True if text is underlined</param>
        /// <param name="isItalic">True if text is italic</param>
        /// <returns>Aspect ratio of specified string</returns>
        public double ComputeAspectRatio(string caption,
            bool isBold = false, bool isUnderline = false, bool isItalic = false)
        {
            if (caption == null)
                return 1.0;
            if (caption.Length == 0)
                return 1.0;
            var font = mFontCache.GetFont(FontName, isBold, isUnderline, isItalic);
            if (font == null)
                throw new Exception("Could not get Font object for font " + FontName);

            var bmpHandle = new System.IntPtr(0);
            var graphics = System.Drawing.Graphics.FromHwnd(bmpHandle);
            var size = new System.Drawing.SizeF();
            try
            {
                // The MeasureString method doesn't take into account the trailing newline character
                // So, add a character "invisible" character (just to get the height) if the string ends in a newline character.
                if (caption[caption.Length - 1] == '\n')
                    caption += ".";

                // Note that MeasureString assumes that the newline character(s) are on their own characters (e.g. they can't coexist
                // with valid characters on a line...that may be why we add a '.' when the last character is a newline, above).
                size = graphics.MeasureString(caption, font);
            }
            finally
            {
                graphics.Dispose();
            }
            return (size.Width / size.Height);
        }

        private static readonly FontCache mFontCache = new FontCache();

        protected void AddToSummary(StringBuilder sb, string indent2)
        {
            sb.Append(indent2);
            sb.Append("Caption = ");
            if (mCaption != null)
            {
                sb.Append("\"");
                sb.Append(mCaption);
                sb.Append("\"");
            }
            else
                sb.Append("null");
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("FontIndex = ");
            sb.Append(mFontIndex.ToString());
            sb.Append(" (");
            sb.Append(mDefaults.FontName(mFontIndex));
            sb.Append(")");
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("ColorIndex = ");
            sb.Append(mColorIndex.ToString());
            sb.Append(" (R=");
            sb.Append(mDefaults.TextColor(mColorIndex).R.ToString());
            sb.Append(",G=");
            sb.Append(mDefaults.TextColor(mColorIndex).G.ToString());
            sb.Append(",B=");
            sb.Append(mDefaults.TextColor(mColorIndex).B.ToString());
            sb.Append(")");
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("RotationAngle = ");
            sb.Append(mRotationAngle.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("TextJustification = ");
            sb.Append(mTextJustification.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("IsBold = ");
            sb.Append(IsBold.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("IsItalic = ");
            sb.Append(IsItalic.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("IsUnderline= ");
            sb.Append(IsUnderline.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("BgFillColor= ");
            sb.Append(" (R=");
            sb.Append(BgFillColor.R.ToString());
            sb.Append(",G=");
            sb.Append(BgFillColor.G.ToString());
            sb.Append(",B=");
            sb.Append(BgFillColor.B.ToString());
            sb.Append(")");
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("BgFillOpacity= ");
            sb.Append(BgFillOpacity.ToString());
        }

        public abstract object Clone();

        private static bool mFirstInstance = true;
        private static bool mFontIndexCarriesOver = false;
        private static bool mColorIndexCarriesOver = false;
        private static bool mRotationCarriesOver = false;
        private static bool mJustificationCarriesOver = false;
        private static bool mIsBoldCarriesOver = false;
        private static bool mIsItalicCarriesOver = false;
        private static bool mIsUnderlineCarriesOver = false;
        private static bool mBgFillColorCarriesOver = false;
        private static bool mBgFillOpacityCarriesOver = false;

        public static bool IsValidFontName(string fontName)
        {
            if (fontName == null)
                return false;
            if (fontName.Length == 0)
                return false;
            if (mFontCache[fontName] == null)
                return false;
            return true;
        }
    }

    [Serializable]
    public class PieceOfText : BasePieceOfText
    {
        // indexes into text characteristic data
        public int mSizeIndex;
        // loc of caption in normalized image coordinates.  Access with getters/setters below, not directly.
        private double mLocX,     mLocY;
        // Option left/center/right for anchor, when displayed on image
        public int mHorzAnchor;
        // Option up/cetner/down
        public int mVertAnchor;

        [ExcludeFromCodeCoverage]
        public PieceOfText()
            : this(new TextCharacteristicData())
        { }

        public double mAspectRatio = 1.0; // ratio of width to height of text bounding box

        public PieceOfText(TextCharacteristicData textCharacteristics)
            : base(textCharacteristics) 
        {
            mSizeIndex = mDefaults.DefaultSizeIndex;
            mLocX      = mDefaults.DefaultXLoc;
            mLocY      = mDefaults.DefaultYLoc;

            if (mFirstInstance)
            {
                mFirstInstance = false;

                bool cloneValues = Cfg.GetBool(TextCharacteristicData.ConfigPath, "CloneAttributes", false);
                mSizeIndexCarriesOver = cloneValues;
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PieceOfText(PieceOfText orig) : base(orig)
        {
            mSizeIndex = orig.mSizeIndex;
            mAspectRatio = orig.mAspectRatio;
            mLocX      = orig.mLocX;
            mLocY      = orig.mLocY;
            mHorzAnchor= orig.mHorzAnchor;
            mVertAnchor= orig.mVertAnchor;
        }

        // Carry-over logic, only of value within a serialized long list of these pieces of text.
        public static bool SizeIndexCarriesOver       { get { return mSizeIndexCarriesOver; } }
        public static bool LocXCarriesOver            { get { return mLocXCarriesOver; } }
        public static bool LocYCarriesOver            { get { return mLocYCarriesOver; } }
        /// <summary>
        /// These accessors should be used with caution, outside of the getters/setters below, as they don't recognize viewport changes.
        /// They are provided as public accessors for places where we don't have an easy way to access the image's viewport.
        /// </summary>
        public double RawLocX { get { return mLocX; } set { mLocX = value; } }
        public double RawLocY { get { return mLocY; } set { mLocY = value; } }

        /// <summary>
        /// Since the millinaire coordinate system is normalized within the viewport, the x and y coordinates of any
        /// given PieceOfText (and anything else, I think) will vary as the viewport moves around.  Set/Get the x and y locations
        /// related to a default viewport (i.e., no magnification).  NOTE:  VIEWPORT RESET BEFORE SETTING THESE PLEASE!
        /// </summary>
        public void SetLocX(double x, Roi viewport)
        {
            if (viewport == null)
                mLocX = x;
            else
                mLocX = viewport.XLoc + (x * viewport.Width);
        }

        public void SetLocY(double y, Roi viewport)
        {
            if (viewport == null)
                mLocY = y;
            else
                mLocY = viewport.YLoc + (y * viewport.Height);
        }

        public double GetLocX(Roi viewport)
        {
            if (viewport == null)
                return mLocX;
            else
                return (mLocX - viewport.XLoc) / viewport.Width;
        }

        public double GetLocY(Roi viewport)
        {
            if (viewport == null)
                return mLocY;
            else
                return (mLocY - viewport.YLoc) / viewport.Height;
        }

        /// <summary>
        /// Test as to whether this X location is on the requested viewport.
        /// </summary>
        public bool XIsVisible(Roi viewport)
        {
            double localX = GetLocX(viewport);
            return localX >= 0.0 && localX <= 1.0;
        }

        /// <summary>
        /// Test as to whether this Y location is on the requested viewport.
        /// </summary>
        public bool YIsVisible(Roi viewport)
        {
            double localY = GetLocY(viewport);
            return localY >= 0.0 && localY <= 1.0;
        }

        /// <summary>
        /// Text size getter/setter...consolidates the size index accessor.
        /// </summary>
        public double TextSize
        {
            get { return mDefaults.TextSize(mSizeIndex); }
            set { mSizeIndex = mDefaults.GetSizeIndex(value); }
        }

        /// <summary>
        /// Use when changing the viewport (pan/zoom) to change the text's size to appear the same as before.
        /// Note viewports may be null, in which case taken as the whole image, or the old/new viewport is assumed
        /// to be same as the whole image.
        /// </summary>
        public void ChangeViewport(Roi oldViewport, Roi newViewport, double imgW, double imgH)
        {
            // we're only really going to do the old viewport calculation once...
            double ovW = imgW;
            double ovH = imgH;
            if (oldViewport != null)
            {
                ovW *= oldViewport.Width;
                ovH *= oldViewport.Height;
            }
            double dominantOldDimension = 0.0;
            if (ovW > ovH)
                dominantOldDimension = ovW * TextSize;
            else
                dominantOldDimension = ovH  * TextSize;

            ovW = imgW;
            ovH = imgH;
            if (newViewport != null)
            {
                ovW *= newViewport.Width;
                ovH *= newViewport.Height;
            }
            if (ovW > ovH)
                TextSize = dominantOldDimension / ovW;
            else
                TextSize = dominantOldDimension / ovH;
        }

        [ExcludeFromCodeCoverage]
        public override void SetCtsTextHoleReference(CtsTextHoleReference holeRef)
        {
            base.SetCtsTextHoleReference(holeRef);
            holeRef = mDefaults.TextHoleReference;
            if (holeRef != null)
            {
                if (holeRef.FoundTextHole)
                {
                    if (holeRef.TextSize > 0.0)
                        TextSize = holeRef.TextSize;
                    mLocX = holeRef.XLoc;
                    mLocY = holeRef.YLoc;
                    // default anchor to center
                    mHorzAnchor = 0;
                    mVertAnchor = 0;
                    if (holeRef.SuggestedText != null)
                    {
                        mCaption = holeRef.SuggestedText;
                        mHorzAnchor = (int)holeRef.HorizAlign;
                        mVertAnchor = (int)holeRef.VertAlign;
                        const int HA_LEFT = -1, HA_CENTER = 0, HA_RIGHT = 1;
                        switch (mHorzAnchor)
                        {
                            case HA_LEFT:
                                mLocX = holeRef.LayerX;
                                break;
                            case HA_CENTER:
                                mLocX = holeRef.XLoc;
                                break;
                            case HA_RIGHT:
                                mLocX = holeRef.LayerX + holeRef.LayerW;
                                break;
                            default:
                                break;
                        }
                        const int VA_TOP = -1, VA_CENTER = 0, VA_BOTTOM = 1;
                        switch (mVertAnchor)
                        {
                            case VA_TOP:
                                mLocY = holeRef.LayerY;
                                break;
                            case VA_CENTER:
                                mLocY = holeRef.YLoc;
                                break;
                            case VA_BOTTOM:
                                mLocY = holeRef.LayerY + holeRef.LayerH;
                                break;
                            default:
                                break;
                        }
                    }
                    CalculateAspectRatio();
                }
            }
        }
        public void CalculateAspectRatio()
        {
            mAspectRatio = ComputeAspectRatio(mCaption, IsBold, IsUnderline, IsItalic);
        }
        public string GetSummary(int indentCount)
        {
            string indent1 = "";
            if (indentCount > 0)
            {
                var format = "{0," + indentCount.ToString() + "}";
                indent1 = String.Format(format, "");
            }
            var sb = new StringBuilder();
            sb.Append(indent1);
            sb.Append("PieceOfText\n");
            sb.Append(indent1);
            sb.Append("{\n");
            string indent2 = indent1 + "    ";
            // add the superclass part
            AddToSummary(sb, indent2);

            // add the subclass part...
            sb.Append("\n");
            sb.Append(indent2);
            sb.Append("SizeIndex = ");
            sb.Append(mSizeIndex.ToString());
            sb.Append(" (");
            sb.Append(mDefaults.TextSize(mSizeIndex).ToString());
            sb.Append(")");
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("AspectRatio = ");
            sb.Append(mAspectRatio.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("HorzAnchor = ");
            sb.Append(mHorzAnchor.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("LocX = ");
            sb.Append(mLocX.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("vertAnchor = ");
            sb.Append(mVertAnchor.ToString());
            sb.Append("\n");

            sb.Append(indent2);
            sb.Append("LocY = ");
            sb.Append(mLocY.ToString());
            sb.Append("\n");

            sb.Append(indent1);
            sb.Append("}");
            return sb.ToString();
        }

        [ExcludeFromCodeCoverage]
        public override object Clone()
        {
            return new PieceOfText(this);
        }

        private static bool mFirstInstance          = true;

        private static bool mSizeIndexCarriesOver   = false;
        private static bool mLocXCarriesOver        = false;
        private static bool mLocYCarriesOver        = false;
    }

    [Serializable]
    public class PieceOfText2 : BasePieceOfText
    {
        public Roi mROI; // normalized roi within image...all text is rendered within this roi

        [ExcludeFromCodeCoverage]
        public PieceOfText2()
            : this(new TextCharacteristicData())
        { }

        public PieceOfText2(TextCharacteristicData textCharacteristics)
            : base(textCharacteristics)
        { }

        [ExcludeFromCodeCoverage]
        public PieceOfText2(PieceOfText2 orig)
            : base(orig)
        {
            if (orig.mROI != null)
            {
                mROI = new Roi(orig.mROI);
            }
        }

        public string GetSummary(int indentCount)
        {
            string indent1 = "";
            if (indentCount > 0)
            {
                var format = "{0," + indentCount.ToString() + "}";
                indent1 = String.Format(format, "");
            }
            var sb = new StringBuilder();
            sb.Append(indent1);
            sb.Append("PieceOfText2\n");
            sb.Append(indent1);
            sb.Append("{\n");
            string indent2 = indent1 + "    ";
            AddToSummary(sb, indent2);

            // add the subclass part...
            sb.Append("\n");
            sb.Append(indent2);
            sb.Append("ROI = ");
            if (mROI != null)
            {
                sb.Append(mROI.ToString());
            }
            else
            {
                sb.Append("null");
            }
            sb.Append("\n");
            sb.Append(indent1);
            sb.Append("}");
            return sb.ToString();
        }

        [ExcludeFromCodeCoverage]
        public override object Clone()
        {
            return new PieceOfText2(this);
        }

        /// <summary>
        /// Get the width/height AR of the text, swapping the Width and Height if the text is
        /// rotated 90 or 270 degrees. For example, if text were "ABC" and this PieceOfText2 object
        /// were rotated 90 degrees then the width/height aspect ratio would be the reciprocal of
        /// the width/height aspect ratio of the parameter-provided text "ABC".
        /// </summary>
        public double AspectRatio
        {
            get
            {
                double theAspectRatio = ComputeAspectRatio(mCaption);
                if (this.mRotationAngle == 90.0 || this.mRotationAngle == 270.0)
                    return 1.0/theAspectRatio;
                return theAspectRatio;
            }
        }
    }
}
