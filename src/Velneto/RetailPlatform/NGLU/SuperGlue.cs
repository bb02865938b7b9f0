/*
 * Supplies four orderings for sorting SuperGlueGroupCell items: ascending by YLoc, ascending by
 * XLoc, ascending by distance from the origin, and by whether a cell or any object in its
 * SuperGlueObjectList has a journal. Each comparer holds no state and reads only the two cells
 * passed in, so one instance can be reused across sorts.
 */
namespace Velneto.RetailPlatform.NGLU
{
    using System;
    using System.Collections.Generic;

    public class SuperGlueGroupCellYLocComparer : IComparer<SuperGlueGroupCell>
    {
        /// <summary>
        /// Orders ascending by YLoc: the cell with the larger YLoc returns 1 and sorts after, e.g.
        /// a at 5 against b at 3 gives 1, and equal values give 0.
        /// </summary>
        public int Compare(SuperGlueGroupCell a, SuperGlueGroupCell b)
        {
            decimal arg01 = b.YLoc;
            decimal arg02 = a.YLoc;
            if (arg02 > arg01)
            {
                return 1;
            }
            else if (arg02 < arg01)
            {
                return -1;
            }
            return 0;
        }
    }

    public class SuperGlueGroupCellXLocComparer : IComparer<SuperGlueGroupCell>
    {
        /// <summary>
        /// Applies the same ascending rule to XLoc.
        /// </summary>
        public int Compare(SuperGlueGroupCell a, SuperGlueGroupCell b)
        {
            decimal arg01 = b.XLoc;
            decimal arg02 = a.XLoc;
            if (arg02 > arg01)
            {
                return 1;
            }
            else if (arg02 < arg01)
            {
                return -1;
            }
            return 0;
        }
    }

    public class SuperGlueGroupCellXYLocComparer : IComparer<SuperGlueGroupCell>
    {
        public int Compare(SuperGlueGroupCell a, SuperGlueGroupCell b)
        {
            // Distance from the origin, computed from the decimal sum of squares converted to
            // double; e.g. (3,4) gives 5 and sorts before (6,0) at 6.
            double arg01 = Math.Sqrt((double)(b.XLoc * b.XLoc + b.YLoc * b.YLoc));
            double arg02 = Math.Sqrt((double)(a.XLoc * a.XLoc + a.YLoc * a.YLoc));
            if (arg02 > arg01)
            {
                return 1;
            }
            else if (arg02 < arg01)
            {
                return -1;
            }
            return 0;
        }
    }

    public class SuperGlueGroupCellImageJournalComparer : IComparer<SuperGlueGroupCell>
    {
        public int Compare(SuperGlueGroupCell a, SuperGlueGroupCell b)
        {
            int arg01 = 0;
            int arg02 = 0;
            // A value of -1 marks a cell that has a journal itself or through any object in its
            // list, and the loop stops at the first match.
            arg01 = (a.HasJournal()) ? -1 : arg01;
            if (arg01 == 0)
            {
                for (int i = 0; i < a.SuperGlueObjectList.Count; i++)
                {
                    arg01 = (a.SuperGlueObjectList[i].HasJournal()) ? -1 : arg01;
                    if (arg01 == -1)
                        break;
                }
            }
            arg02 = (b.HasJournal()) ? -1 : arg02;
            if (arg02 == 0)
            {
                for (int i = 0; i < b.SuperGlueObjectList.Count; i++)
                {
                    arg02 = (b.SuperGlueObjectList[i].HasJournal()) ? -1 : arg02;
                    if (arg02 == -1)
                        break;
                }
            }

            // A cell with a journal (-1) compared with one without (0) returns 1, so journal cells
            // sort after the others, and two of the same kind give 0.
            if (arg02 > arg01)
            {
                return 1;
            }
            else if (arg02 < arg01)
            {
                return -1;
            }
            return 0;
        }
    }
}
