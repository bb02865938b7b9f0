/*
 * Chooses pixel dimensions for rendering an image and converts between point font sizes and
 * image-relative text sizes. Both SelectResolution overloads read the resolution list from the
 * transform when one is given and from the source otherwise, always passing 0 as the first
 * argument. They scan the list for the entry whose longer side is nearest a target, preferring
 * entries that meet minimum sizes. When they reach a 0x0 entry they instead compute dimensions
 * from the image's aspect ratio, and the six-argument overload does this through
 * CalculateResolution. ConvertToTextSize and ConvertToFontSizeInPoints invert each other up to the
 * final rounding.
 */
using System;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Stateless; every member is static.
    /// </summary>
    public class ImagingHelperFuncs
    {
        //CLSComplaniant(False) due to fail to build on TC and CSA
        [System.CLSCompliant(false)]
        public static bool SelectResolution(IMXDIWUSERIMAGEAGGLib.IImxTransform xform, IMXCOMIMAGESOURCECTRLLib.IImxSource src, int targetSize, int minSize, out int w, out int h)
        {
            w = -1;
            h = -1;
            // The transform takes precedence whenever it is non-null, here and in every query
            // below, so src is dereferenced only when xform is null.
            int numRes = ((xform != null) ? xform.GetNumResolutions(0) : src.GetNumResolutions(0));
            // An empty list leaves w and h at -1 and reports failure.
            if (numRes < 1)
                return (false);
            // minDiff tracks how far the chosen entry's longer side is from targetSize; reaching
            // 0, an exact match, ends the loop early.
            int minDiff = Int32.MaxValue;
            // legalResFound is true while nothing has been chosen yet or the chosen entry is still
            // below minSize; once a choice reaches minSize it turns false, and later entries must
            // also reach minSize to replace it.
            bool legalResFound = true;
            for (int i = 0; i < numRes && minDiff > 0; i++)
            {
                int r = -1;
                int c = -1;
                if (xform != null)
                {
                    r = xform.GetHorzResolution(0, i);
                    c = xform.GetVertResolution(0, i);
                }
                else
                {
                    r = src.GetHorzResolution(0, i);
                    c = src.GetVertResolution(0, i);
                }
                // An entry with exactly one zero side is skipped; 0x0 is handled as a scalable
                // image.
                if (r == 0)
                {
                    if (c != 0)
                        continue; // Some imported files (PICT I think) have a 0x0 resolution
                    else if (c == 0)
                    {
                        // This is presumably a vector file, i.e., PDF or something
                        double srcW = 0;
                        double srcH = 0;
                        if (xform != null)
                        {
                            srcW = xform.GetWidth(0);
                            srcH = xform.GetHeight(0);
                        }
                        else
                        {
                            srcW = src.GetWidth(0);
                            srcH = src.GetHeight(0);
                        }
                        // The longer source side gets targetSize and the other keeps the aspect
                        // ratio, truncated: a 300x200 source with targetSize 600 gives 600x400. A
                        // square source takes the else branch.
                        if (srcW > srcH)
                        {
                            w = targetSize;
                            h = (int)(w * (srcH / srcW));
                        }
                        else
                        {
                            h = targetSize;
                            w = (int)(h * (srcW / srcH));
                        }
                        // Returns at once, ignoring minSize and any later entries.
                        return true;
                    }
                }
                else if (c == 0)
                    continue; // Some imported files (PICT I think) have a 0x0 resolution
                // Only the longer side is compared with targetSize, so portrait and landscape
                // entries are treated alike.
                int size = ((r > c) ? r : c);
                int diff = size - targetSize;
                if (diff < 0)
                    diff = -diff;
                if (legalResFound)
                {
                    // While no entry has reached minSize, an entry that reaches it wins even if
                    // farther from the target, and an undersized one wins only by being closer.
                    // With sizes 100, 400, 800, targetSize 500 and minSize 300: 100 is taken (diff
                    // 400), then 400 (reaches minSize, diff 100, flag turns false), and 800 is
                    // rejected because its diff 300 is not below 100.
                    if (size >= minSize || diff < minDiff)
                    {
                        w = r;
                        h = c;
                        minDiff = diff;
                        legalResFound = size < minSize;
                    }
                }
                else
                {
                    // After a qualifying choice, only entries that also reach minSize and are
                    // strictly closer replace it, so a tie keeps the earlier entry.
                    if (size >= minSize && diff < minDiff)
                    {
                        w = r;
                        h = c;
                        minDiff = diff;
                        legalResFound = size < minSize;
                    }
                }
            }
            // False when every entry was skipped, since w then stays -1.
            return (w > 0);
        }

        //CLSComplaniant(False) due to fail to build on TC and CSA
        [System.CLSCompliant(false)]
        public static bool SelectResolution(IMXDIWUSERIMAGEAGGLib.IImxTransform xform, IMXCOMIMAGESOURCECTRLLib.IImxSource src, int longDimTargetSize, int longDimMinSize, int shortDimMinSize, out int w, out int h)
        {
            w = -1;
            h = -1;
            // Uses the same source choice and early exit as the other overload; here the long side
            // is measured against longDimTargetSize and longDimMinSize, and the short side against
            // shortDimMinSize.
            int numRes = ((xform != null) ? xform.GetNumResolutions(0) : src.GetNumResolutions(0));
            if (numRes < 1)
                return (false);
            int minDiff = Int32.MaxValue;
            // Stays true until a chosen entry meets both longDimMinSize and shortDimMinSize.
            bool legalResFound = true;
            for (int i = 0; i < numRes && minDiff > 0; i++)
            {
                int resW = -1;
                int resH = -1;
                if (xform != null)
                {
                    resW = xform.GetHorzResolution(0, i);
                    resH = xform.GetVertResolution(0, i);
                }
                else
                {
                    resW = src.GetHorzResolution(0, i);
                    resH = src.GetVertResolution(0, i);
                }
                if (resW == 0)
                {
                    if (resH != 0)
                        continue; // Some imported files (PICT I think) have a 0x0 resolution
                    else if (resH == 0)
                    {
                        // This is presumably a vector file, i.e., PDF or something
                        double srcW = 0;
                        double srcH = 0;
                        if (xform != null)
                        {
                            srcW = xform.GetWidth(0);
                            srcH = xform.GetHeight(0);
                        }
                        else
                        {
                            srcW = src.GetWidth(0);
                            srcH = src.GetHeight(0);
                        }
                        // A 0x0 entry gets aspect-correct dimensions from CalculateResolution,
                        // which also applies shortDimMinSize and an area cap.
                        CalculateResolution(longDimTargetSize, shortDimMinSize, srcW, srcH, out w, out h);
                        return true;
                    }
                }
                else if (resH == 0)
                    continue; // Some imported files (PICT I think) have a 0x0 resolution
                int longDimSize = ((resW > resH) ? resW : resH);
                int shortDimSize = ((resW < resH) ? resW : resH);
                int diff = Math.Abs(longDimSize - longDimTargetSize);
                // While the flag is true, the two tests below share the same long-side condition.
                // An entry is taken when its long side reaches longDimMinSize or it is closer to
                // the target, whatever its short side; the flag then records whether the new
                // choice meets both minimums.
                if (legalResFound)
                {
                    if (shortDimSize >= shortDimMinSize)
                    {
                        if (longDimSize >= longDimMinSize || diff < minDiff)
                        {
                            w = resW;
                            h = resH;
                            minDiff = diff;
                            legalResFound = longDimSize < longDimMinSize || shortDimSize < shortDimMinSize;
                            continue;
                        }
                    }
                    if (longDimSize >= longDimMinSize || diff < minDiff)
                    {
                        w = resW;
                        h = resH;
                        minDiff = diff;
                        legalResFound = longDimSize < longDimMinSize || shortDimSize < shortDimMinSize;
                    }
                }
                else
                {
                    // Once the choice meets both minimums, a replacement must meet both and be
                    // strictly closer.
                    if (shortDimSize >= shortDimMinSize && longDimSize >= longDimMinSize && diff < minDiff)
                    {
                        w = resW;
                        h = resH;
                        minDiff = diff;
                        legalResFound = longDimSize < longDimMinSize || shortDimSize < shortDimMinSize;
                    }
                }
            }

            // False only when nothing was chosen; if no entry met the minimums, the closest
            // undersized one is still returned with true.
            return (w > 0);
        }

        //CLSComplaniant(False) due to fail to build on TC and CSA
        [System.CLSCompliant(false)]
        public static void CalculateResolution(int longDimTargetSize, int shortDimMinSize, double imageW, double imageH, out int w, out int h)
        {
            w = -1;
            h = -1;

            //Calc h and w based on the ratio of the image and the target dim.
            if (imageW > imageH)
            {
                // Landscape: the width gets the target and the height follows the aspect ratio; a
                // height under shortDimMinSize is raised to the minimum and the width grows to
                // keep the ratio.
                w = longDimTargetSize;
                h = (int)(w * (imageH / imageW));

                if (h < shortDimMinSize)
                {
                    h = shortDimMinSize;
                    w = (int)(h * (imageW / imageH));
                }
            }
            else
            {
                // Portrait or square: the same with width and height swapped.
                h = longDimTargetSize;
                w = (int)(h * (imageW / imageH));

                if (w < shortDimMinSize)
                {
                    w = shortDimMinSize;
                    h = (int)(w * (imageH / imageW));
                }
            }

            // The scaled image area should not be greater than longDimTargetSize x longDimTargetSize.
            // If it is, rescale keeping the image aspect ratio so the area fits.
            int areaOfSquare = longDimTargetSize * longDimTargetSize;
            // The cap can undo the shortDimMinSize raise: a 4000x1000 image with target 1000 and
            // shortDimMinSize 600 first becomes 2400x600 (area 1,440,000), then is rescaled below
            // to 2000x500.
            int areaOfRect = w * h;
            if (areaOfRect > areaOfSquare)
            {
                if (w < h)
                {
                    // Scaling by the square root of the aspect ratio makes w*h come out at about
                    // longDimTargetSize squared, before truncation.
                    w = (int)(longDimTargetSize * Math.Sqrt(imageW / imageH));
                    h = (int)(w * (imageH / imageW));
                }
                else
                {
                    h = (int)(longDimTargetSize * Math.Sqrt(imageH / imageW));
                    w = (int)(h * (imageW / imageH));
                }
            }
        }

        /// <summary>
        /// Convert the font size in points to a text size value relative to the image size.
        /// </summary>
        /// <param name="fontName">Name of font</param>
        /// <param name="fontSizeInPts">Font size in points</param>
        /// <param name="widthInInches">Width of image in inches</param>
        /// <param name="heightInInches">Height of image in inches</param>
        public static double ConvertToTextSize(string fontName, double fontSizeInPts, double widthInInches, double heightInInches)
        {
            double result = 0.0;
            // A non-positive font size or image size gives 0.
            if (fontSizeInPts <= 0.0)
                return result;
            double largerDim = Math.Max(widthInInches, heightInInches);
            if (largerDim <= 0.0)
                return result;
            // Ratio of line height to em size for the named font, measured on a 200-pixel font;
            // with no font name the em size itself is used, a ratio of 1.
            double fontSizeInPixels = 1.0;
            if (!String.IsNullOrEmpty(fontName))
            {
                fontSizeInPixels = 200.0;
                using (Font font = new Font(fontName, (float)fontSizeInPixels, GraphicsUnit.Pixel))
                {
                    // Font.Height is the font's line spacing, so this is line spacing per pixel of
                    // em size.
                    fontSizeInPixels = font.Height / (float)fontSizeInPixels;
                }
            }
            // Points over 72 give inches, and dividing by the larger image side gives a fraction
            // of it: 36 pt with ratio 1.2 on a 10x8 in image gives 36*1.2/72/10 = 0.06.
            result = fontSizeInPts * fontSizeInPixels / 72.0 / largerDim;
            return result;
        }

        /// <summary>
        /// Inverse of ConvertToTextSize: 0.06 with ratio 1.2 on a 10x8 in image gives
        /// 0.06*10*72/1.2 = 36 points. The result is rounded to the nearest integer with halves
        /// going to even, and non-positive inputs give 0.
        /// </summary>
        public static int ConvertToFontSizeInPoints(string fontName, double textSize, double widthInInches, double heightInInches)
        {
            double result = 0.0;
            if (textSize <= 0.0)
                return (int)Math.Round(result, 0);;
            double largerDim = Math.Max(widthInInches, heightInInches);
            if (largerDim <= 0.0)
                return (int)Math.Round(result, 0);
            double fontSizeInPixels = 1.0;
            if (!String.IsNullOrEmpty(fontName))
            {
                fontSizeInPixels = 200.0;
                using (Font font = new Font(fontName, (float)fontSizeInPixels, GraphicsUnit.Pixel))
                {
                    fontSizeInPixels = font.Height / (float)fontSizeInPixels;
                }
            }
            result = textSize * largerDim * 72.0 / fontSizeInPixels;
            return (int)Math.Round(result, 0);
        }
    }
}
