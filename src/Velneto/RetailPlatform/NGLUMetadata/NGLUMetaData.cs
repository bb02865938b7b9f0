/*
 * Scores how an image fits a region. When the image has Priority and Emphasis attributes and the
 * region has width and height, the score is width times height times a positive emphasis,
 * truncated to an int; otherwise it is zero.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.NGLUMetadata
{
    public class NGLUMeasureFitMetadata : NGLU.NGLUMeasureFitPlugin
    {
        public override double PerformMeasurement(INGLUImage ngluImage, List<NGLUTextBox> nglutext, INGLURegion ngluRegion, bool bKeepScore)
        {
            int scoredataValue = 0;

            if (
                    (ngluImage.HasAttribute("Priority"))
                    &&
                    (ngluImage.HasAttribute("Emphasis"))
                    &&
                    (ngluRegion.HasAttribute("RegionWidth"))
                    &&
                    (ngluRegion.HasAttribute("RegionHeight"))
                )
            {
                double priority = (double)ngluImage.GetAttribute("Priority");
                int emphasis = (int)ngluImage.GetAttribute("Emphasis");

                // An emphasis of zero or less leaves the score at zero.
                if (0 < emphasis)
                {
                    double regionWidth = (double)ngluRegion.GetAttribute("RegionWidth");
                    double regionHeight = (double)ngluRegion.GetAttribute("RegionHeight");

                    double calcResult = regionWidth * regionHeight * emphasis;
                    // The cast drops any fraction: width 10.5, height 3 and emphasis 2 give 63.0,
                    // so 63.
                    scoredataValue = (int)calcResult;
                }
            }

            if (bKeepScore)
            {
                // The score is written even when it is zero, so it replaces any earlier
                // EmphasisScore.
                ngluImage.SetAttribute("EmphasisScore", scoredataValue);
            }

            return scoredataValue;
        }
    }
}
