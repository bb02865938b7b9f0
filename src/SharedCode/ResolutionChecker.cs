/*
 * Decides whether a cropped image has enough pixels to fill, or fit, a hole of the given size at
 * the output dpi without being enlarged by the maximum resample factor or more. An image with no
 * pixels fails; an unknown or non-positive hole passes.
 */
using System;

namespace SharedCode
{
    public static class ResolutionChecker
    {
        public static bool ResolutionOK(int croppedImageWidth, int croppedImageHeight, double imageHoleWidth, double imageHoleHeight,
                                        bool fill = true, bool canRotateImage = true, double outputDotsPerInch = 300.0, double maxResampleFactor = 3.0)
        {
            if (croppedImageWidth < 1 || croppedImageHeight < 1)
            {   // no image pixels
                return false;
            }

            if (double.IsNaN(imageHoleWidth) || double.IsNaN(imageHoleHeight))
            {   // hole size unknown, nothing to check against
                return true;
            }

            if (imageHoleWidth <= 0.0 || imageHoleHeight <= 0.0)
            {
                return true;
            }

            // A dpi or factor that is NaN or at most 1 falls back to 300 or 3.
            if (double.IsNaN(outputDotsPerInch) || outputDotsPerInch <= 1.0)
            {
                outputDotsPerInch = 300.0;
            }

            if (double.IsNaN(maxResampleFactor) || maxResampleFactor <= 1.0)
            {
                maxResampleFactor = 3.0;
            }

            try
            {
                // Rotate the image to match the hole orientation when allowed
                if (canRotateImage && imageHoleWidth != imageHoleHeight && croppedImageWidth != croppedImageHeight &&
                    (croppedImageWidth > croppedImageHeight) != (imageHoleWidth > imageHoleHeight))
                {
                    Swap(ref croppedImageWidth, ref croppedImageHeight);
                }

                // With a 4x6 hole at 300 dpi and an 800x1200 image, this gives 1.5 across and 1.5
                // down, below 3, so the check passes.
                double resampleW = imageHoleWidth * outputDotsPerInch / croppedImageWidth;
                double resampleH = imageHoleHeight * outputDotsPerInch / croppedImageHeight;

                // Fill covers the hole in both directions, so the larger factor decides; fit uses
                // the smaller.
                if (fill)
                {
                    if (Math.Max(resampleW, resampleH) < maxResampleFactor)
                    {
                        return true;
                    }
                }
                else if (Math.Min(resampleW, resampleH) < maxResampleFactor)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }   // ResolutionOK

        private static void Swap(ref int x, ref int y)
        {
            int temp = x;
            x = y;
            y = temp;
        }
    }   // ResolutionChecker
}
