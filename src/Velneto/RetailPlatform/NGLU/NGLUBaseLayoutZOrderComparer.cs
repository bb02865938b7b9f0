namespace Velneto.RetailPlatform.NGLU
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Implements IComparable to provide a default sort order of BaseLayout 
    /// regions for ZOrder comparison, used by the NGLU algorithm.
    /// </summary>
    public class NGLUBaseLayoutZOrderComparer : IComparer<NGLURegion>
    {
        /// <summary>
        /// Compares 2 NGLURegions for ZOrder sorting
        ///   x.CompareTo(y)
        /// </summary>
        /// <returns>-1, 0, +1</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if (null != a && null != b && a.HasAttribute("ZOrder") && b.HasAttribute("ZOrder"))
            {
                int x = (int)a.GetAttribute("ZOrder");
                int y = (int)b.GetAttribute("ZOrder");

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
