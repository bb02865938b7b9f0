/*
 * Builds the page-number styling and placement for a specialty product, and turns it into a text
 * region for a given page. Load reads the page size from the product info row, then tries each
 * page-number property of the product and records which ones parsed. Any member still unset is
 * then filled from the PageNumberDefaults config section, with the hard-coded static values passed
 * as fallbacks. Positions are kept both in inches and as percent of page size, and font size both
 * in points and as FontTextSize, a fraction of page height. The per-page accessors and
 * RegionOfInterest pick front or back coordinates by page parity when the product is duplex, and
 * == compares instances by value.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Holds one product's page-number settings. Values are set only inside this assembly, mostly
    /// by Load, and are read through the public getters and the per-page accessors.
    /// </summary>
    [Serializable]
    public class SpecialtyPageNumberConfig
    {
        // ctor

        public SpecialtyPageNumberConfig(bool isDuplex)
        {
            // Only the duplex flag is set; every other member keeps its default (zero, null or
            // false) until Load or the caller fills it.
            IsDuplex = isDuplex;
        }

        /// <summary>
        /// Copies every setting from spncOrig, but not the private Specified flags, which stay
        /// false in the copy. A null spncOrig throws on the first member access.
        /// </summary>
        public SpecialtyPageNumberConfig(SpecialtyPageNumberConfig spncOrig)
        {
            IsDuplex = spncOrig.IsDuplex;
            PageWidth = spncOrig.PageWidth;
            PageHeight = spncOrig.PageHeight;
            PageNumberEnabled = spncOrig.PageNumberEnabled;
            FulfillmentOnly = spncOrig.FulfillmentOnly;
            FontName = spncOrig.FontName;
            FontColor = spncOrig.FontColor;
            FontPointSize = spncOrig.FontPointSize;
            FontTextSize = spncOrig.FontTextSize;
            // Justification is rebuilt from its Value so the copy does not share the original's
            // TextJustification instance; a null one stays null.
            Justification = (spncOrig.Justification == null) ? null : new TextJustification(spncOrig.Justification.Value);
            FrontX = spncOrig.FrontX;
            FrontY = spncOrig.FrontY;
            FrontXPercent = spncOrig.FrontXPercent;
            FrontYPercent = spncOrig.FrontYPercent;
            BackX = spncOrig.BackX;
            BackY = spncOrig.BackY;
            BackXPercent = spncOrig.BackXPercent;
            BackYPercent = spncOrig.BackYPercent;
            BgFillColor = spncOrig.BgFillColor;
            BgFillOpacity = spncOrig.BgFillOpacity;
        }

        // static

        public static SpecialtyPageNumberConfig Load(string productIdentifier, string destination,
            IBOFactory boFactory, bool isDuplex, string specialtyProductCfgKey)
        {
            // Starts from a config holding only the duplex flag; each section below fills one
            // group of members.
            var result = new SpecialtyPageNumberConfig(isDuplex);

            // page size
            IRowCollectionBase prdInfoRowColl = boFactory.GetBO("ProductInfoCollection") as IRowCollectionBase;
            // Doubles any single quotes before putting the identifier into the row filter, and
            // treats a null identifier as empty. If no row matches, rows[0] throws and Load fails.
            IRow[] rows = prdInfoRowColl.GetRows(false, String.Format("ProductIdentifier = '{0}'", (productIdentifier ?? String.Empty).Replace("'", "''")));
            // A null column gives 0, which later turns off the inch-to-percent conversion and
            // makes ConvertToTextSize return 0. A non-null value must box a double or the cast
            // throws.
            result.PageWidth = (rows[0]["PageWidth"] == null ? 0 : (double)rows[0]["PageWidth"]);
            result.PageHeight = (rows[0]["PageHeight"] == null ? 0 : (double)rows[0]["PageHeight"]);

            // enablement
            try
            {
                // Each try block parses one product property. A null, unparsable or unconvertible
                // value throws, the empty catch swallows it, and the matching Specified flag stays
                // false so the config default is used later.
                result.PageNumberEnabled = bool.Parse((string)GetProductProperty(boFactory, "PageNumberEnabled", productIdentifier, destination));
                result.PageNumberEnabledSpecified = true;
            }
            catch { }

            try
            {
                result.FulfillmentOnly = bool.Parse((string)GetProductProperty(boFactory, "PageNumberFulfillmentOnly", productIdentifier, destination));
                result.FulfillmentOnlySpecified = true;
            }
            catch { }

            // font appearance
            result.FontName = (string)GetProductProperty(boFactory, "PageNumberFontName", productIdentifier, destination);
            
            try
            {
                // FontTextSize is computed here from FontName exactly as read from the product
                // above, before the null-name default further down is applied.
                result.FontPointSize = int.Parse((string)GetProductProperty(boFactory, "PageNumberFontPointSize", productIdentifier, destination));
                result.FontPointSizeSpecified = true;
                result.FontTextSize = ConvertToTextSize(result.FontName, result.FontPointSize, result.PageWidth, result.PageHeight); 
            }
            catch {}

            try
            {
                result.FontColor = Color.FromName((string)GetProductProperty(boFactory, "PageNumberFontColor", productIdentifier, destination));
                result.FontColorSpecified = true;
            }
            catch {}

            string justTxt;
            try
            {
                justTxt = (string)GetProductProperty(boFactory, "PageNumberJustification", productIdentifier, destination);
                // A null or empty justification text leaves JustificationSpecified false, so the
                // default applies.
                if (!String.IsNullOrEmpty(justTxt))
                {
                    result.Justification = new TextJustification(justTxt);
                    result.JustificationSpecified = true;
                }
            }
            catch {}

            // positional info

            try
            {
                result.FrontX = double.Parse((string)GetProductProperty(boFactory, "PageNumberFrontX", productIdentifier, destination));
                // Converts the position to percent of page width. For example, FrontX 0.2 on an
                // 8.5 wide page gives 100*0.2/8.5 ≈ 2.35; with no page width the percent is 0.
                result.FrontXPercent = result.PageWidth > 0.0 ? (100.0 * result.FrontX) / result.PageWidth : 0.0;
                result.FrontXSpecified = true;
            }
            catch {}

            try
            {
                result.FrontY = double.Parse((string)GetProductProperty(boFactory, "PageNumberFrontY", productIdentifier, destination));
                result.FrontYPercent = result.PageHeight > 0.0 ? (100.0 * result.FrontY) / result.PageHeight : 0.0;
                result.FrontYSpecified = true;
            }
            catch {}

            try
            {
                // Back positions follow the same inch-to-percent rule as the front ones, using
                // page width for X and page height for Y.
                result.BackX = double.Parse((string)GetProductProperty(boFactory, "PageNumberBackX", productIdentifier, destination));
                result.BackXPercent = result.PageWidth > 0.0 ? (100.0 * result.BackX) / result.PageWidth : 0.0;
                result.BackXSpecified = true;
            }
            catch {}

            try
            {
                result.BackY = double.Parse((string)GetProductProperty(boFactory, "PageNumberBackY", productIdentifier, destination));
                result.BackYPercent = result.PageHeight > 0.0 ? (100.0 * result.BackY) / result.PageHeight : 0.0;
                result.BackYSpecified = true;
            }
            catch {}

            // background appearance

            try
            {
                result.BgFillColor = Color.FromName((string)GetProductProperty(boFactory, "PageNumberBgFillColor", productIdentifier, destination));
                result.BgFillColorSpecified = true;
            }
            catch {}

            try
            {
                result.BgFillOpacity = double.Parse((string)GetProductProperty(boFactory, "PageNumberBgFillOpacity", productIdentifier, destination));
                result.BgFillOpacitySpecified = true;
            }
            catch {}

            // get default values for not-specified attributes

            string specConfigKey = specialtyProductCfgKey + "\\" + "PageNumberDefaults";

            // Defaults come from the PageNumberDefaults subkey, so a cfg key K gives
            // K\PageNumberDefaults. Each lookup passes the hard-coded static value as its last
            // argument.
            if (!result.PageNumberEnabledSpecified)
            {
                // PageNumberEnabled
                result.PageNumberEnabled = Velneto.RetailPlatform.Config.Cfg.GetBool(specConfigKey, "PageNumberEnabled", PageNumberEnabledDefault);
            }
            if (!result.FulfillmentOnlySpecified)
            {
                // FulfillmentOnly
                result.FulfillmentOnly = Velneto.RetailPlatform.Config.Cfg.GetBool(specConfigKey, "PageNumberFulfillmentOnly", PageNumberFulfillmentOnlyDefault);
            }

            // FontName has no Specified flag: only null triggers the default, so an empty string
            // from the product is kept.
            if (result.FontName==null)
            {
                // FontName
                result.FontName = Velneto.RetailPlatform.Config.Cfg.GetString(specConfigKey, "PageNumberFontName", PageNumberFontNameDefault);
            }
            if (!result.FontPointSizeSpecified)
            {
                // FontPointSize
                result.FontPointSize = Velneto.RetailPlatform.Config.Cfg.GetInt(specConfigKey, "PageNumberFontPointSize", PageNumberFontPointSizeDefault);
                // Recomputed here because the point size came from config, and FontName has had
                // its own default applied by now.
                result.FontTextSize = ConvertToTextSize(result.FontName, result.FontPointSize, result.PageWidth, result.PageHeight);
            }
            if (!result.FontColorSpecified)
            {
                // FontColor
                result.FontColor = Color.FromName(Velneto.RetailPlatform.Config.Cfg.GetString(specConfigKey, "PageNumberFontColor", PageNumberFontColorNameDefault));
            }
            if (!result.JustificationSpecified)
            {
                // Justification
                result.Justification = new TextJustification(Velneto.RetailPlatform.Config.Cfg.GetString(specConfigKey, "PageNumberJustification", PageNumberJustificationNameDefault));
            }

            // Default positions are stored as percents and converted back to inches. For example,
            // the hard-coded 2.0 on an 8.5 wide page gives 8.5*2/100 = 0.17; with page width 0 the
            // position is 0.
            if (!result.FrontXSpecified)
            {
                // FrontX
                result.FrontXPercent = Velneto.RetailPlatform.Config.Cfg.GetDouble(specConfigKey, "PageNumberFrontXPercent", PageNumberFrontXPercentDefault);
                result.FrontX = result.PageWidth * result.FrontXPercent / 100.0;
            }
            if (!result.FrontYSpecified)
            {
                // FrontY
                result.FrontYPercent = Velneto.RetailPlatform.Config.Cfg.GetDouble(specConfigKey, "PageNumberFrontYPercent", PageNumberFrontYPercentDefault);
                result.FrontY = result.PageHeight * result.FrontYPercent / 100.0;
            }
            if (!result.BackXSpecified)
            {
                // BackX
                result.BackXPercent = Velneto.RetailPlatform.Config.Cfg.GetDouble(specConfigKey, "PageNumberBackXPercent", PageNumberBackXPercentDefault);
                result.BackX = result.PageWidth * result.BackXPercent / 100.0;
            }
            if (!result.BackYSpecified)
            {
                // BackY
                result.BackYPercent = Velneto.RetailPlatform.Config.Cfg.GetDouble(specConfigKey, "PageNumberBackYPercent", PageNumberBackYPercentDefault);
                result.BackY = result.PageHeight * result.BackYPercent / 100.0;
            }

            if (!result.BgFillColorSpecified)
            {
                // BgFillColor
                result.BgFillColor = Color.FromName(Velneto.RetailPlatform.Config.Cfg.GetString(specConfigKey, "PageNumberBgFillColor", PageNumberBgFillColorNameDefault));
            }
            if (!result.BgFillOpacitySpecified)
            {
                // BgFillOpacity
                result.BgFillOpacity = Velneto.RetailPlatform.Config.Cfg.GetDouble(specConfigKey, "PageNumberBgFillOpacity", PageNumberBgFillOpacityDefault);
            }

            return result;
        }
        
        // static attributes (overall/hard-coded default values)

        static internal bool PageNumberEnabledDefault = false;
        static internal bool PageNumberFulfillmentOnlyDefault = true;

        static internal string PageNumberFontNameDefault = "Arial";
        static internal int PageNumberFontPointSizeDefault = 12;
        static internal Color PageNumberFontColorDefault = Color.Black;
        /// <summary>
        /// Load looks colors up by name, so the Name fields are the fallbacks it passes; the Color
        /// fields hold the same colors as values.
        /// </summary>
        static internal string PageNumberFontColorNameDefault = "Black";

        /// <summary>
        /// These are percents of page width or height. Front X 2 and back X 96 place the number
        /// near the left edge on front pages and near the right edge on back pages.
        /// </summary>
        static internal double PageNumberFrontXPercentDefault = 2.0;
        static internal double PageNumberFrontYPercentDefault = 90.0;
        static internal double PageNumberBackXPercentDefault = 96.0;
        static internal double PageNumberBackYPercentDefault = 90.0;

        static internal string PageNumberJustificationNameDefault = "Left";
        /// <summary>
        /// Static initializers run in textual order, so the name field above must stay declared
        /// before this line or the constructor would receive null.
        /// </summary>
        static internal TextJustification PageNumberJustificationDefault = new TextJustification(PageNumberJustificationNameDefault);

        static internal Color PageNumberBgFillColorDefault = Color.White;
        static internal string PageNumberBgFillColorNameDefault = "White";
        static internal double PageNumberBgFillOpacityDefault = 0.50;

        // public members

        public bool PageNumberEnabled
        {
            get;
            internal set;
        }

        public bool FulfillmentOnly
        {
            get;
            internal set;
        }

        public string FontName
        {
            get;
            internal set;
        }

        public int FontPointSize
        {
            get;
            internal set;
        }

        /// <summary>
        /// Text line height as a fraction of page height, produced by ConvertToTextSize. It is 0
        /// when the point size or page height is not positive.
        /// </summary>
        public double FontTextSize
        {
            get;
            internal set;
        }

        public Color FontColor
        {
            get;
            internal set;
        }

        public TextJustification Justification
        {
            get;
            internal set;
        }

        public Color BgFillColor
        {
            get;
            internal set;
        }

        public double BgFillOpacity
        {
            get;
            internal set;
        }

        /// <summary>
        /// Picks the front or back inch position for the page. For example, duplex page 3 uses
        /// front and page 4 uses back, while non-duplex pages always use the front values.
        /// </summary>
        public double X(int pageNum)
        {
            return (IsFront(pageNum) ? FrontX : BackX);
        }

        public double Y(int pageNum)
        {
            return (IsFront(pageNum) ? FrontY : BackY);
        }

        /// <summary>
        /// Same front/back choice as X, but returns the percent of page width instead of inches.
        /// </summary>
        public double XPercent(int pageNum)
        {
            return (IsFront(pageNum) ? FrontXPercent : BackXPercent);
        }

        public double YPercent(int pageNum)
        {
            return (IsFront(pageNum) ? FrontYPercent : BackYPercent);
        }
        
        /// <summary>
        /// Builds the page number's box as page fractions: x and y from the percents, height from
        /// FontTextSize, and width from the rendered caption's aspect ratio.
        /// </summary>
        public Roi RegionOfInterest(int pageNum)
        {
            // position

            float xPos = (float)(XPercent(pageNum) / 100.0);    // X is a fraction
            float yPos = (float)(YPercent(pageNum) / 100.0);    // Y is a fraction

            // size

            float originalHeightFraction = (float)FontTextSize;                     // range is [0.0 .. 1.0] !
            // For example, FontTextSize 0.0192 on a 10 inch tall page gives 0.192 inches.
            float originalHeight = (float)(originalHeightFraction * PageHeight);    // heightInInches

            // however, this is the original layout's height, and we want to scale
            // its width to agree with the width of the object being placed onto!

            PieceOfText pieceOfText = new PieceOfText();
            pieceOfText.mCaption = pageNum.ToString();
            pieceOfText.FontName = FontName;
            // The aspect ratio depends on the caption text, so it is computed for each page number
            // after the caption and font are set.
            pieceOfText.CalculateAspectRatio();
            double textAspectRatio = pieceOfText.mAspectRatio;

            // A non-positive page width is replaced by 1.0 so the division below never divides by
            // zero; the width then stays in inches instead of becoming a fraction.
            double targetObjWidthInInches = PageWidth <= 0.0 ? 1.0 : PageWidth;
            // Width in inches is height times aspect ratio, and dividing by page width turns it
            // into a fraction. For example, 0.192 * 1.5 / 8 = 0.036.
            float originalWidth = (float)(originalHeight * textAspectRatio / targetObjWidthInInches);

            // construct ROI

            Roi result = new Roi(xPos, yPos, originalWidth, originalHeightFraction);

            return result;
        }

        // utiity static methods

        internal static double ConvertToTextSize(string fontName, int fontSizeInPoints, double widthInInches, double heightInInches)
        {
            // Converts points to a fraction of page height: points times the line-height-per-em
            // ratio, divided by 72 points per inch, divided by page height. For example, 12 pt
            // with a ratio of 1.15 on a 10 inch page gives 12*1.15/72/10 ≈ 0.0192.
            if (fontSizeInPoints <= 0)
                return 0.0;

            if (heightInInches <= 0.0)
                return 0.0;

            // determine a font's height (in pixels) at a font size of 200 to get the ratio
            const float fontSize = 200;
            // Measures the font at a 200-pixel em size only to get the ratio of line height to em
            // size; the 200 cancels out in the division below.
            Font font = new Font(fontName, fontSize, GraphicsUnit.Pixel);

            float heightInPixels = font.Height;     // overall line height, including ascenders and descenders

            float pixelToFontHeightRatio = (heightInPixels / fontSize);

            font.Dispose();

            double result = (((double)fontSizeInPoints) * pixelToFontHeightRatio / 72f  / heightInInches);
           
            return result;
        }

        /// <summary>
        /// Inverse of ConvertToTextSize, rounded to whole points. For example, 0.0192*10*72/1.15 ≈
        /// 12.02 gives 12, and a non-positive textSize returns 0.
        /// </summary>
        internal static int ConvertToFontSizeInPoints(string fontName, double textSize, double widthInInches, double heightInInches)
        {
            if (textSize <= 0.0)
                return 0;

            const float fontSize = 200;
            Font font = new Font(fontName, fontSize, GraphicsUnit.Pixel);

            float heightInPixels = font.Height;     // overall line height, including ascenders and descenders

            float pixelToFontHeightRatio = (heightInPixels / fontSize);
            
            font.Dispose();

            double result = (textSize * heightInInches * 72.0 / pixelToFontHeightRatio);
            
            // Math.Round with zero digits uses banker's rounding, so an exact .5 goes to the
            // nearest even number.
            result = System.Math.Round(result, 0);
            return (int)result;
        }

        // comparisons

        public static bool operator ==(SpecialtyPageNumberConfig lhs, SpecialtyPageNumberConfig rhs)
        {
            // first, deal with the NULL handling

            bool lhsNULL = ((object)lhs == null);
            // Both null checks cast to object so that testing for null does not call this operator
            // again.
            bool rhsNULL = ((object)rhs == null);

            if (lhsNULL && rhsNULL) return true;
            if (lhsNULL || rhsNULL) return false;

            // next, deal with the Justification handling

            bool justEql;

            // Justifications count as equal when both are null or both have the same Value; one
            // null and one set counts as different.
            if ((lhs.Justification == null && rhs.Justification == null) ||
                (lhs.Justification != null && rhs.Justification != null && lhs.Justification.Value == rhs.Justification.Value))
            {
                // justification is the same for both objects

                justEql = true;
            }
            else
            {
                // justification is different for the two objects

                justEql = false;
            }

            // finally, do a member-wise comparison

            bool result =
                lhs.IsDuplex == rhs.IsDuplex &&
                lhs.PageWidth == rhs.PageWidth && lhs.PageHeight == rhs.PageHeight &&
                lhs.PageNumberEnabled == rhs.PageNumberEnabled && lhs.FulfillmentOnly == rhs.FulfillmentOnly &&
                String.Compare(lhs.FontName, rhs.FontName, true) == 0 &&
                lhs.FontPointSize == rhs.FontPointSize && lhs.FontColor == rhs.FontColor &&
                justEql &&
                lhs.FrontX == rhs.FrontX && lhs.FrontY == rhs.FrontY &&
                lhs.BackX == rhs.BackX && lhs.BackY == rhs.BackY &&
                lhs.BgFillColor == rhs.BgFillColor && lhs.BgFillOpacity == rhs.BgFillOpacity;

            // The percent fields and FontTextSize are not compared. FontName is compared ignoring
            // case, and the doubles are compared exactly.
            return result;
        }

        public static bool operator !=(SpecialtyPageNumberConfig lhs, SpecialtyPageNumberConfig rhs)
        {
            return !(lhs == rhs);
        }

        #region Boilerplate code to keep Sonar and new parameter verifications happy

        public override bool Equals(object obj)
        {
            // An argument of another type becomes null through the as cast, and comparing this
            // non-null instance with null returns false.
            return this == obj as SpecialtyPageNumberConfig;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        // private section

        internal bool IsDuplex { get; set; }
        /// <summary>
        /// Positions in inches; each has a matching percent field below, and Load fills the two
        /// together.
        /// </summary>
        internal double FrontX { get; set; }
        internal double FrontY { get; set; }
        internal double BackX { get; set; }
        internal double BackY { get; set; }
        internal double FrontXPercent { get; set; }
        internal double FrontYPercent { get; set; }
        internal double BackXPercent { get; set; }
        internal double BackYPercent { get; set; }
        /// <summary>
        /// Page size as read from the product info row, or 0 when the column is null.
        /// </summary>
        internal double PageWidth { get; set; }
        internal double PageHeight { get; set; }

        /// <summary>
        /// Set only by Load when a product property parsed, and read only by Load to decide which
        /// members still need a config default.
        /// </summary>
        private bool PageNumberEnabledSpecified = false;
        private bool FulfillmentOnlySpecified = false;
        private bool FontPointSizeSpecified = false;
        private bool FontColorSpecified = false;
        private bool JustificationSpecified = false;
        private bool FrontXSpecified = false;
        private bool FrontYSpecified = false;
        private bool BackXSpecified = false;
        private bool BackYSpecified = false;
        private bool BgFillColorSpecified = false;
        private bool BgFillOpacitySpecified = false;

        /// <summary>
        /// Non-duplex products treat every page as front. Duplex ones treat odd numbers as front,
        /// so page 0 is back and negative odd numbers, whose remainder is -1, are front.
        /// </summary>
        private bool IsFront(int pageNum)
        {
            // odd pages are "front" - aka "right"

            return (IsDuplex ? ((pageNum % 2) != 0) : true);
        }

        /// <summary>
        /// Every product property read in Load goes through here, with true passed as the last
        /// argument to SpecialtyHelpers.
        /// </summary>
        private static object GetProductProperty(IBOFactory boFactory, string propertyName, 
            string productIdentifier, string destination)
        {
            return SpecialtyHelpers.GetProductProperty(
                    boFactory, propertyName, productIdentifier, destination, true);
        }
    }
}
