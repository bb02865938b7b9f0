    /*
     * Sorts layout elements in ascending order of their Id, read as an integer. Numeric parsing
     * puts "9" before "10", where plain string order would not.
     */
    using System;
    using System.Collections;
    using System.Collections.Generic;


    using Velneto.RetailPlatform.TileLayout;
    using Velneto.RetailPlatform.CommonDefs;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Config;

    namespace Velneto.RetailPlatform.NGLU
    {
        public class LayoutElementIdCompare : IComparer<LayoutElement>
        {
            public int Compare(LayoutElement a, LayoutElement b)
            {
                // If either element is null or has an empty Id, the pair compares as equal. A
                // non-numeric Id makes Convert.ToInt32 throw a FormatException.
                if (a != null && b != null &&
                    !String.IsNullOrEmpty(a.Id) && !String.IsNullOrEmpty(b.Id))
                {
                    int indexA = Convert.ToInt32(a.Id);
                    int indexB = Convert.ToInt32(b.Id);

                    if (indexB > indexA)
                        return -1;
                    if (indexB < indexA)
                        return 1;
                    else
                        return 0;
                }
                else
                    return 0;

            }
        }
    }
