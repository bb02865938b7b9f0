/*
 * Orders regions left to right by ImageLayoutXloc, with smaller values first under an ascending
 * sort; a region without that attribute is treated as being at X 0.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLURegionXComparer : IComparer<NGLURegion>
    {
        #region IComparer<NGLURegion> Members

        /// <summary>
        /// Compares the NGLURegion objects based on the leftmost image X
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>int if successful else 0</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            // A null on either side reports equality rather than placing nulls at one end.
            if (a != null && b != null)
            {
                Double _aXInPixels = 0;
                Double _bXInPixels = 0;

                if (a.HasAttribute("ImageLayoutXloc"))
                {
                    _aXInPixels = (Double)(a.GetAttribute("ImageLayoutXloc"));
                }
                if (b.HasAttribute("ImageLayoutXloc"))
                {
                    _bXInPixels = (Double)(b.GetAttribute("ImageLayoutXloc"));
                }

                // Example: a at 120 and b at 80 gives b < a, so 1 is returned and b is placed
                // before a; equal X values return 0.
                if (_bXInPixels > _aXInPixels)
                    return -1;
                else if (_bXInPixels < _aXInPixels)
                    return 1;
                return 0;
            }
            return 0;
        }
        #endregion
    }
}
