/*
 * Orders regions by the diagonal length of their image-layout width and height, smallest first,
 * wherever an IComparer<NGLURegion> is accepted.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLURegionXYLocComparer : IComparer<NGLURegion>
    {
        public int Compare(NGLURegion a, NGLURegion b)
        {

            double aWid = (double)a.GetAttribute("ImageLayoutWidth");
            double aHt = (double)a.GetAttribute("ImageLayoutHeight");
            double bWid = (double)b.GetAttribute("ImageLayoutWidth");
            double bHt = (double)b.GetAttribute("ImageLayoutHeight");

            // The diagonal uses Pythagoras, so 3 by 4 gives 5. Shapes with equal diagonals, such
            // as 3 by 4 and 4 by 3, compare as equal.
            double aHyp = Math.Sqrt((aWid * aWid) + (aHt * aHt));
            double bHyp = Math.Sqrt((bWid * bWid) + (bHt * bHt));

            // Fixed results of 1, -1 or 0 carry only the order, with no subtraction of the two
            // doubles.
            if (aHyp > bHyp)
            {
                return 1;
            }
            if (aHyp < bHyp)
            {
                return -1;
            }

            return 0;
        }
    }
}
