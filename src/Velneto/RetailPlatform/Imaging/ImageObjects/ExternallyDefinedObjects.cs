/*
 * Provides three image-object helpers. TextBoxOverrides reads optional text color, text opacity,
 * text-box fill color and fill opacity from a config section and applies only the values it found
 * to an ITextBox. ProductInputCalendarGridCellHole is a manual hole whose image area is exactly
 * the descriptor's input region, with borders, shadows and captions turned off. ImageRenderable
 * gives no bitmap; instead it builds a transform chain that reads its stored file path.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Drawing;


using System.Xml.Serialization;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.RetailPlatform.PerformanceLogging;

using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class TextBoxOverrides
    {
        /// <summary>
        /// A null or empty cfgKey reads nothing, so all four properties stay null and HasOverrides
        /// is false. Colors are converted with ToColorFromNonNormalizedVals, and opacities are
        /// parsed as doubles.
        /// </summary>
        public TextBoxOverrides(string cfgKey, LoggingHelper log)
        {
            if (!String.IsNullOrEmpty(cfgKey))
            {
                string strTO = Cfg.GetString(cfgKey, "TextFillColorOpacity");
                double val;
                // val is shared by both opacity parses, but each property is set only when its own
                // parse succeeds; text such as "abc" leaves that property null.
                if (!String.IsNullOrEmpty(strTO) && double.TryParse(strTO, out val))
                    TextOpacity = val;
                string strTBFCO = Cfg.GetString(cfgKey, "TextBGFillColorOpacity");
                if (!String.IsNullOrEmpty(strTBFCO) && double.TryParse(strTBFCO, out val))
                    TextBoxFillOpacity = val;
                string strTC = Cfg.GetString(cfgKey, "TextFillColor");
                if (!String.IsNullOrEmpty(strTC))
                    TextColor = strTC.ToColorFromNonNormalizedVals((ILoggingHelper)log);
                string strTBFC = Cfg.GetString(cfgKey, "TextBGFillColor");
                if (!String.IsNullOrEmpty(strTBFC))
                    TextBoxFillColor = strTBFC.ToColorFromNonNormalizedVals((ILoggingHelper)log);
            }
        }
        public Color? TextColor { get; private set; }
        public double? TextOpacity { get; private set; }
        public Color? TextBoxFillColor { get; private set; }
        public double? TextBoxFillOpacity { get; private set; }

        /// <summary>
        /// True as soon as any one of the four values was read from config.
        /// </summary>
        public bool HasOverrides { get { return (TextBoxFillColor != null || TextBoxFillOpacity != null || TextColor != null || TextOpacity != null); } }
        /// <summary>
        /// Copies only non-null values, so settings the config omits keep the text box's current
        /// values. Each background setter returns a new Background that is assigned back; the fill
        /// color is applied before the fill opacity.
        /// </summary>
        public void DoOverrides(ITextBox tBox)
        {
            if (TextColor != null)
                tBox.TextColor = TextColor;
            if (TextOpacity != null)
                tBox.TextOpacity = TextOpacity;
            if (TextBoxFillColor != null)
                tBox.Background = tBox.Background.SetTextBoxFillColor(TextBoxFillColor);
            if (TextBoxFillOpacity != null)
                tBox.Background = tBox.Background.SetTextBoxFillOpacity(TextBoxFillOpacity);
        }
    }

    /// <summary>
    /// This class is for creating holes in a page where holeDescriptor is a CalendarGridCellHoleDescriptor. 
    /// </summary>
    [Serializable]
    public class ProductInputCalendarGridCellHole : ProductInputManualHole
    {
        /// <summary>
        /// Borders and drop shadows are switched off after the base constructor runs, so the border
        /// and shadow regions below can equal the image region.
        /// </summary>
        public ProductInputCalendarGridCellHole(ICalendarGridCellHoleDescriptor holeDescriptor, double pageWidth, double pageHeight)
            : base(holeDescriptor, pageWidth, pageHeight)
        {
            EnableBorders = false;
            EnableDropShadows = false;
        }

        protected override SimpleCTSWriter.Image CTSImageLayer
        {
            get
            {
                // Builds a new layer on every read, placed at the descriptor's input region in
                // non-normalized page units.
                SimpleCTSWriter.Image imageLayer = new SimpleCTSWriter.Image(
                    HoleDescriptor.InputNonNormalizedRoi.XLoc,
                    HoleDescriptor.InputNonNormalizedRoi.YLoc,
                    HoleDescriptor.InputNonNormalizedRoi.Width, HoleDescriptor.InputNonNormalizedRoi.Height, false, false);
                imageLayer.BorderStyleIsOuter = false;
                return imageLayer;
            }
        }

        public override Roi ImageNonNormalizedRoi
        {
            get { return CTSImageLayer.ImageRoi; }
        }

        /// <summary>
        /// With borders disabled, the border region adds nothing to the image region.
        /// </summary>
        public override Roi ImageWithBorderNonNormalizedRoi
        {
            get { return ImageNonNormalizedRoi; }
        }

        /// <summary>
        /// With drop shadows disabled, the shadow region adds nothing to the image region.
        /// </summary>
        public override Roi ImageWithShadowNonNormalizedRoi
        {
            get { return ImageNonNormalizedRoi; }
        }


        public override bool IsFixedAspectRatio
        {
            get { return true; }
            // The aspect ratio is always fixed; any attempt to set it throws.
            set { throw new Exception("IsFixedAspectRatio is not settable on a calendar grid cell hole"); }
        }

        public override bool Captionable { get { return false; } }
    }

    public class ImageRenderable : Velneto.RetailPlatform.Input.IRenderable
    {
        /// <summary>
        /// Path of the file that the chain's source transform reads.
        /// </summary>
        string mPathname;

        public ImageRenderable(string pathname)
        {
            mPathname = pathname;
        }

        #region IRenderable Members

        /// <summary>
        /// Looks up the "FileSource_sRGB-8" reader, points it at mPathname, releases the local
        /// reference, then builds a chain for the requested colorSpace before the TransformList is
        /// disposed.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            FileReaderTransform fRTransform = null;
            using (TransformList tls = new TransformList())
            {
                fRTransform = tls["FileSource_sRGB-8"] as FileReaderTransform;
                fRTransform.SetupSource(mPathname, false);
                fRTransform.Release();

                return tls.MakeChain(colorSpace, null);
            }
        }

        /// <summary>
        /// No bitmap is supplied here; image data comes through GetChain, as SuppliesChain reports.
        /// </summary>
        public System.Drawing.Image GetImage(uint maxSize)
        {
            return null;
        }
        public bool SuppliesChain
        {
            get { return true; }
        }

        #endregion
    }

}
