/*
 * Maps a sort type to a comparer: service-level sorting orders pricing line items by ascending
 * serviceLevel, and normal or any other type yields null.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.Pricing
{
   internal class SortCompareChooser
   {
      public IComparer GetSortCompare(eSortType sortType)
      {
         IComparer pSortCompare = null;
         switch (sortType)
         {
            case eSortType.SORT_SERVICE_LEVEL:
               {
                  pSortCompare = new SortByServiceLevelSorter();
               }
               break;
            case eSortType.SORT_NORMAL:
               break;
            default:
               break;
         }
         return pSortCompare;
      }
   }

   internal class SortByServiceLevelSorter : IComparer
   {
      #region IComparer Members

      int IComparer.Compare(object x, object y)
      {
         PricingLineItem lhs = x as PricingLineItem;
         // Any argument that is not a PricingLineItem, including null, compares as equal to
         // everything.
         if (lhs == null)
         {
            return 0;
         }
         
         PricingLineItem rhs = y as PricingLineItem;
         if (rhs == null)
         {
            return 0;
         }

         // Items whose serviceLevel is still the default -1 sort before any item with a set level.
         return lhs.serviceLevel.CompareTo(rhs.serviceLevel);
      }

      #endregion
   }
}
