namespace Velneto.RetailPlatform.NGLU
{
    using System.Collections.Generic;

    /// <summary>
    /// Implements IComparable to provide a region sort order by Region Id.
    /// </summary>
    public class NGLURegionIdComparer : IComparer<NGLURegion>
    {
        /// <summary>
        /// Compares 2 NGLURegions for ID sorting
        ///   x.CompareTo(y)
        /// </summary>
        /// <returns>-1, 0, +1</returns>
        public int Compare(NGLURegion a, NGLURegion b)
        {
            if (null != a && null != b && !string.IsNullOrEmpty(a.RegionID) && !string.IsNullOrEmpty(b.RegionID))
            {
                int x = System.Convert.ToInt32(a.RegionID);
                int y = System.Convert.ToInt32(b.RegionID);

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
