/*
 * Orders regions by bottom edge, the sum of ImageLayoutYloc and ImageLayoutHeight. Under an
 * ascending sort such as List.Sort, a region with the larger sum is placed ahead of one with a
 * smaller sum.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLURegionBottomEdgeComparer : IComparer<NGLURegion>
    {
        #region IComparer<NGLURegion> Members

        /// <summary>
        /// Compares the NGLURegion objects based on the bottom edge, ImageLayoutYloc + ImageLayoutHeight, lowest first
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>int if successful else 0</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if (a != null && b != null)
            {
                // A region lacking either attribute keeps an edge of 0, so it sorts after every
                // region with a positive edge.
                Double aTotalHeightInPixels = 0;
                Double bTotalHeightInPixels = 0;
                if (a.HasAttribute("ImageLayoutYloc") && a.HasAttribute("ImageLayoutHeight"))
                {
                    aTotalHeightInPixels += (Double)(a.GetAttribute("ImageLayoutYloc")) + (Double)(a.GetAttribute("ImageLayoutHeight")); ;
                }
                if (b.HasAttribute("ImageLayoutYloc") && b.HasAttribute("ImageLayoutHeight"))
                {
                    bTotalHeightInPixels += (Double)(b.GetAttribute("ImageLayoutYloc")) + (Double)(b.GetAttribute("ImageLayoutHeight"));
                }

                // Example: a at Yloc 10 and Height 40 gives 50, and b at 30 and 5 gives 35; b is
                // smaller, so -1 is returned and a comes first.
                if (bTotalHeightInPixels > aTotalHeightInPixels)
                    return 1;
                else if (bTotalHeightInPixels < aTotalHeightInPixels)
                    return -1;
                return 0;
            }
            // A null on either side counts as equal to anything, so nulls keep no fixed position.
            return 0;
        }
        #endregion

    }
}
