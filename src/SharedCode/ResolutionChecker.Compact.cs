/*
 * Judges whether a cropped image can print into a hole at a given DPI without upscaling past a
 * limit, after optionally rotating it to match the hole's orientation.
 */
using System;

namespace SharedCode
{
    /// <summary>
    /// Utility class for identifying bad-qty image situations.
    /// </summary>
    public static class ResolutionChecker
    {
        public static bool ResolutionOK(int croppedImageWidth, int croppedImageHeight, double imageHoleWidth, double imageHoleHeight, bool fill=true, bool canRotateImage=true, double outputDotsPerInch=300d, double maxResampleFactor=3d)
        {
            // Check parameters
            if(croppedImageWidth<1 || croppedImageHeight<1) return false;
            // Holes of unknown or non-positive size pass without any check.
            if(Double.IsNaN(imageHoleWidth) || Double.IsNaN(imageHoleHeight)) return true;
            if(imageHoleWidth<=0 || imageHoleHeight<=0) return true;
            if(Double.IsNaN(outputDotsPerInch) || outputDotsPerInch<=1) outputDotsPerInch=300d;
            if(Double.IsNaN(maxResampleFactor) || maxResampleFactor<=1) maxResampleFactor=3d;
            try
            {
                // Swap only when both shapes are non-square and their orientations differ.
                if(canRotateImage && imageHoleWidth!=imageHoleHeight && croppedImageWidth!=croppedImageHeight &&
                    (((croppedImageWidth>croppedImageHeight) != (imageHoleWidth>imageHoleHeight))))
                {
                    Swap(ref croppedImageWidth,ref croppedImageHeight);
                }

                // Ratio is output dots per source pixel: a 2-inch hole at 300 DPI over 300 pixels
                // gives 2, under the default limit of 3.
                double xRatio=imageHoleWidth*outputDotsPerInch/croppedImageWidth;
                double yRatio=imageHoleHeight*outputDotsPerInch/croppedImageHeight;

                // Filling covers the hole, so the larger ratio governs; fitting needs only the
                // smaller.
                if(fill)
                {
                    var maxRatio=Math.Max(xRatio,yRatio);
                    if(maxRatio<maxResampleFactor) return true;
                }
                else
                {
                    var minRatio=Math.Min(xRatio,yRatio);
                    if(minRatio<maxResampleFactor) return true;
                }
            }
            catch
            {}

            // Also reached when the arithmetic throws.
            return false;
        }

        private static void Swap(ref int x, ref int y)
        {
            int temp=x;
            x=y;
            y=temp;
        }
    }
}
