using System;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// The size an image is resampled to so that its region of interest fills a hole of a given pixel size: the image
    /// is scaled so that the region covers the hole (cropping what sticks out) or fits inside it.
    /// </summary>
    public class HoleFillerCalculator
    {
        private int mImageWidth, mImageHeight;
        private double mRoiX, mRoiY, mRoiWidth = 1.0, mRoiHeight = 1.0;
        private int mHoleWidth, mHoleHeight;

        public void SetImageSize(int width, int height)
        {
            mImageWidth = width;
            mImageHeight = height;
        }

        /// <summary>The region of the image that goes into the hole, normalized to the image's size.</summary>
        public void SetRegionOfInterest(double x, double y, double width, double height)
        {
            mRoiX = x;
            mRoiY = y;
            mRoiWidth = width;
            mRoiHeight = height;
        }

        public void SetHoleSize(int width, int height)
        {
            mHoleWidth = width;
            mHoleHeight = height;
        }

        /// <summary>
        /// The size the whole image is scaled to: its region of interest covers the hole when <paramref name="cropToFill"/>,
        /// else it fits inside; an image is made larger only when <paramref name="allowUpsampling"/>.
        /// </summary>
        public void Calculate_OutputSize(bool cropToFill, bool allowUpsampling, out int outputWidth, out int outputHeight)
        {
            double roiWidth = mImageWidth * mRoiWidth;
            double roiHeight = mImageHeight * mRoiHeight;
            if (roiWidth <= 0 || roiHeight <= 0 || mHoleWidth <= 0 || mHoleHeight <= 0)
                throw new InvalidOperationException("HoleFillerCalculator: the image, its region of interest and the hole need a size");

            double scaleX = mHoleWidth / roiWidth;
            double scaleY = mHoleHeight / roiHeight;
            double scale = cropToFill ? Math.Max(scaleX, scaleY) : Math.Min(scaleX, scaleY);
            if (!allowUpsampling && scale > 1.0)
                scale = 1.0;

            outputWidth = Math.Max(1, (int)Math.Round(mImageWidth * scale));
            outputHeight = Math.Max(1, (int)Math.Round(mImageHeight * scale));
        }
    }
}
