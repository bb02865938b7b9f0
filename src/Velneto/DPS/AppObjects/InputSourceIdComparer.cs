/*
 * Orders sources so that every ImageSource comes before any other source, and sources of the same
 * kind sort by copied file name.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.AppObjects
{
    public class InputSourceIdComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            ISource is1 = (ISource)x;
            ISource is2 = (ISource)y;
            int compare = 0;

            // When both are ImageSource or neither is, the file names decide; String.Compare puts
            // a null name before any string.
            if (is1 is ImageSource && is2 is ImageSource || (!(is1 is ImageSource) && !(is2 is ImageSource)))
            {
                string s1 = is1.CopiedFileName;
                string s2 = is2.CopiedFileName;
                compare = String.Compare(s1, s2);
            }
            else if (is1 is ImageSource)
            {
                // Only x is an ImageSource, so x sorts first.
                compare = -1;
            }
            else if (is2 is ImageSource)
            {
                compare = 1;
            }
            return compare;
        }
    }
}
