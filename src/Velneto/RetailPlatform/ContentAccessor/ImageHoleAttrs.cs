/*
 * Holds the placement and rendering settings of an image hole: a region of interest, image
 * opacity, and optional border and shadow settings flagged by HasBorder and HasShadow. Values are
 * set only by the constructors, and each public constructor turns on the border or shadow flag
 * exactly when its parameters include those settings. The region and both RGB colors are stored as
 * private copies and handed out as new objects, so callers cannot alter an instance through what
 * they pass in or read back.
 */
using System.Globalization;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public class ImageHoleAttrs : IImageHoleAttrs
    {
        private Roi mRoi;

        // the expectation is that 3 values are there: R, G, and B, in that order
        private float[] mBorderColor;
        /// <summary>
        /// Uses the same three-element RGB layout as the border color. Both arrays stay null, and
        /// their getters return null, unless a constructor assigns the color.
        /// </summary>
        private float[] mShadowColor;

        public ImageHoleAttrs(Roi roi)
        {
            RegionOfInterest = roi;
        }
        public ImageHoleAttrs(Roi roi, double imageOpacity)
        {
            RegionOfInterest = roi;
            ImageOpacity = imageOpacity;
        }
        public ImageHoleAttrs(Roi roi, double imageOpacity, double borderWidth, double borderOpacity, float[] borderColor)
        {
            RegionOfInterest = roi;
            ImageOpacity = imageOpacity;
            HasBorder = true;
            BorderWidth = borderWidth;
            BorderOpacity = borderOpacity;
            BorderColor = borderColor;
        }
        public ImageHoleAttrs(Roi roi, double imageOpacity, bool shadowOutsideROI, int shadowDirection, double shadowWidth, double shadowOpacity, float[] shadowColor)
        {
            RegionOfInterest = roi;
            ImageOpacity = imageOpacity;
            HasShadow = true;
            ShadowOutsideROI = shadowOutsideROI;
            ShadowDirection = shadowDirection;
            ShadowWidth = shadowWidth;
            ShadowOpacity = shadowOpacity;
            ShadowColor = shadowColor;
        }
        public ImageHoleAttrs(Roi roi, double imageOpacity, double borderWidth, double borderOpacity, float[] borderColor, bool shadowOutsideROI, int shadowDirection, double shadowWidth, double shadowOpacity, float[] shadowColor)
        {
            RegionOfInterest = roi;
            ImageOpacity = imageOpacity;
            HasBorder = true;
            BorderWidth = borderWidth;
            BorderOpacity = borderOpacity;
            BorderColor = borderColor;
            HasShadow = true;
            ShadowOutsideROI = shadowOutsideROI;
            ShadowDirection = shadowDirection;
            ShadowWidth = shadowWidth;
            ShadowOpacity = shadowOpacity;
            ShadowColor = shadowColor;
        }
        /// <summary>
        /// Copies another instance's settings under a new region. The colors come through orig's
        /// getters and this setter, so a null color on orig becomes {0, 0, 0} here rather than
        /// null.
        /// </summary>
        public ImageHoleAttrs(Roi roi, IImageHoleAttrs orig)
        {
            RegionOfInterest = roi;
            ImageOpacity = orig.ImageOpacity;
            HasBorder = orig.HasBorder;
            BorderWidth = orig.BorderWidth;
            BorderOpacity = orig.BorderOpacity;
            BorderColor = orig.BorderColor;
            HasShadow = orig.HasShadow;
            ShadowOutsideROI = orig.ShadowOutsideROI;
            ShadowDirection = orig.ShadowDirection;
            ShadowWidth = orig.ShadowWidth;
            ShadowOpacity = orig.ShadowOpacity;
            ShadowColor = orig.ShadowColor;
        }
        /// <summary>
        /// Derives the region from a layer's position and size as fractions of the canvas. For
        /// example, a 1000 by 500 canvas with a layer at x 250, y 100 and size 500 by 250 gives
        /// Roi(0.25, 0.2, 0.5, 0.5). Opacity, border and shadow keep their defaults of 0 and false.
        /// </summary>
        internal ImageHoleAttrs(Canvas canvas, Layer imageHole)
        {
            // Sizes are strings parsed with the invariant culture, so they must use '.' as the
            // decimal separator whatever the machine's locale; bad text throws FormatException.
            double canvasWidth = double.Parse(canvas.Width, CultureInfo.InvariantCulture);
            double canvasHeight = double.Parse(canvas.Height, CultureInfo.InvariantCulture);
            double layerX = double.Parse(imageHole.XOffset, CultureInfo.InvariantCulture);
            double layerY = double.Parse(imageHole.YOffset, CultureInfo.InvariantCulture);
            double layerWidth = double.Parse(imageHole.Width, CultureInfo.InvariantCulture);
            double layerHeight = double.Parse(imageHole.Height, CultureInfo.InvariantCulture);
            // assume the image hole fills the FULL extent of its border
            mRoi = new Roi(layerX / canvasWidth, layerY / canvasHeight, layerWidth / canvasWidth, layerHeight / canvasHeight);
        }

        public double ImageOpacity { get; private set; }

        public bool HasBorder { get; private set; }

        public double BorderWidth { get; private set; }

        public double BorderOpacity { get; private set; }

        public bool HasShadow { get; private set; }

        public bool ShadowOutsideROI { get; private set; }
        
        public int ShadowDirection { get; private set; }
        
        public double ShadowWidth { get; private set; }
        
        public double ShadowOpacity { get; private set; }

        public Roi RegionOfInterest
        {
            get
            {
                // Each read and each assignment builds a new Roi from the given one, so this
                // instance does not hold the caller's object.
                return new Roi(mRoi);
            }
            private set
            {
                mRoi = new Roi(value);
            }
        }   // Asset holes only

        public float[] BorderColor
        {
            get
            {
                if (mBorderColor == null)
                {
                    return null;
                }
                return new float[] { mBorderColor[0], mBorderColor[1], mBorderColor[2] };
            }
            // The setter allocates the array even when value is null, leaving {0, 0, 0}, so the
            // getter then returns zeros rather than null. Only the first three elements are read,
            // so a shorter array throws IndexOutOfRangeException.
            private set
            {
                if (mBorderColor == null)
                {
                    mBorderColor = new float[3];
                }
                if (value != null)
                {
                    mBorderColor[0] = value[0];
                    mBorderColor[1] = value[1];
                    mBorderColor[2] = value[2];
                }
            }
        }    // RGB

        public float[] ShadowColor
        {
            get
            {
                if (mShadowColor == null)
                {
                    return null;
                }
                return new float[] { mShadowColor[0], mShadowColor[1], mShadowColor[2] };
            }
            // Follows the same copy and allocation rules as BorderColor's setter.
            private set
            {
                if (mShadowColor == null)
                {
                    mShadowColor = new float[3];
                }
                if (value != null)
                {
                    mShadowColor[0] = value[0];
                    mShadowColor[1] = value[1];
                    mShadowColor[2] = value[2];
                }
            }
        }    // RGB
    }
}
