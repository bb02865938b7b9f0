/*
 * Sorts ImageEdits objects by the ascending integer Id of their BO.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.AppObjects
{
    public class ImageEditIdComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            ImageEdits ie1 = (ImageEdits)x;
            ImageEdits ie2 = (ImageEdits)y;

            int id1 = (int)ie1.BO.Id;
            int id2 = (int)ie2.BO.Id;
            // The sign of the difference sets the order: ids 3 and 7 give -4, so id 3 sorts first.
            return id1 - id2;
        }
    }
}
