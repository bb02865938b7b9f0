namespace Velneto.RetailPlatform.NGLU
{
    using System.Collections.Generic;

    /// <summary>
    /// Implements IComparable to provide a region sort order by Y position and then X position.
    /// </summary>
    public class NGLURegionYHeightComparer : IComparer<NGLURegion>
    {
        /// <summary>
        /// Compares 2 NGLURegions for Y sorting
        ///   x.CompareTo(y)
        /// </summary>
        /// <returns>-1, 0, +1</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if ( null != a && null != b )
            {
                double x = 0.0d;
                double y = 0.0d;

                if (a.HasAttribute("ImageLayoutYloc") && a.HasAttribute("ImageLayoutHeight"))
                {
                    x += (double)a.GetAttribute("ImageLayoutYloc") + (double)a.GetAttribute("ImageLayoutHeight");
                }
                if (b.HasAttribute("ImageLayoutYloc") && b.HasAttribute("ImageLayoutHeight"))
                {
                    y += (double)b.GetAttribute("ImageLayoutYloc") + (double)b.GetAttribute("ImageLayoutHeight");
                }

                if (y > x)
                {
                    return -1; //a before y(greater x first in list).
                }
                else if (y < x)
                {
                    return 1; //a after y(lower x later in list).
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
