namespace Velneto.RetailPlatform.NGLU
{
    using System.Collections.Generic;

    /// <summary>
    /// Implements IComparable to provide a region sort order by Right edge and then Y position.
    /// </summary>
    public class NGLURegionRightEdgeComparer : IComparer<NGLURegion>
    {
        /// <summary>
        /// Compares 2 NGLURegions for sorting by right edge X position
        ///   x.CompareTo(y)
        /// </summary>
        /// <returns>-1, 0, +1</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if (null != a && null != b)
            {
                double x = 0.0d;
                double y = 0.0d;

                if (a.HasAttribute("ImageLayoutXloc") && a.HasAttribute("ImageLayoutWidth"))
                {
                    x = (double)a.GetAttribute("ImageLayoutXloc") + (double)a.GetAttribute("ImageLayoutWidth");
                }

                if (b.HasAttribute("ImageLayoutXloc") && b.HasAttribute("ImageLayoutWidth"))
                {
                    y = (double)b.GetAttribute("ImageLayoutXloc") + (double)b.GetAttribute("ImageLayoutWidth");
                }
                
                if (y > x)
                {
                    return 1; //a before y(greater x first in list).
                }
                else if (y < x)
                {
                    return -1; //a after y(lower x later in list).
                }
                else
                {
                    return 0; //a and y are the same.
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
