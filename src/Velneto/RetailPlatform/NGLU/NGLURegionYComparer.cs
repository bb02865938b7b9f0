/*
 * Orders regions top to bottom by ImageLayoutYloc alone, with smaller values first under an
 * ascending sort; height is ignored.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLURegionYComparer : IComparer<NGLURegion>
    {
        #region IComparer<NGLURegion> Members

        /// <summary>
        /// Compares the NGLURegion objects based on the topmost image Y
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>int if successful else 0</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if (a != null && b != null)
            {
                // A region without ImageLayoutYloc stays at 0, so it sorts ahead of any region
                // with a positive Y.
                Double aHeight = 0;
                Double bHeight = 0;
                if (a.HasAttribute("ImageLayoutYloc"))
                {
                    aHeight += (Double)(a.GetAttribute("ImageLayoutYloc")); ;
                }
                if (b.HasAttribute("ImageLayoutYloc"))
                {
                    bHeight += (Double)(b.GetAttribute("ImageLayoutYloc"));
                }

                // Example: a at 15 and b at 40 gives b > a, so -1 is returned and a precedes b.
                if (bHeight > aHeight)
                    return -1;
                else if (bHeight < aHeight)
                    return 1;
                return 0;
            }
            // A null on either side returns 0, the same as in the X and bottom-edge comparers.
            return 0;
        }
        #endregion
    }
}
