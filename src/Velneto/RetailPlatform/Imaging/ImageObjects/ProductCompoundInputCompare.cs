/**	@file ProductCompoundInputCompare.cs
*******************************************************************************
*
*	@brief Implements a variety of IComparer<IProductCompoundInput> functionality 
*   to order collection sets.
*
*******************************************************************************/

using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ObjectServices;

namespace Velneto.RetailPlatform.Imaging.ImageObjects {
    /// <summary>
    /// Class to aggregate related IComparer<IProductCompoundInput> functionality
    /// </summary>
    public class ProductCompoundInputCompare {

        /// <summary>
        /// Compares two IProductCompoundInput by Filename.  Sorts alphabetically
        /// </summary>
        public static IComparer<IProductCompoundInput> Filename {
            // Each read builds a new comparer; the comparer keeps no state, so instances can be
            // shared or discarded freely.
            get { return new CompareFilenameHelper(); }
        }

        /// <summary>
        /// Compares two IProductCompoundInput by creation date.  Sorts the older
        /// creation date IProductCompoundInput first.
        /// </summary>
        public static IComparer<IProductCompoundInput> CreationDate {
            get { return new CompareCreationDateHelper(); }
        }


        /// <summary>
        /// Orders by filename in three levels: the input, then its image, then the filename
        /// attribute. At each level a missing value ends the comparison and sorts after any present
        /// one.
        /// </summary>
        private class CompareFilenameHelper : IComparer<IProductCompoundInput> {
            public int Compare(IProductCompoundInput x, IProductCompoundInput y) {
                if (x == null || y == null) {
                    return Compare_Internal(x, y);
                }

                IProductInputImage xImg = x.ProductInputImage;
                IProductInputImage yImg = y.ProductInputImage;
                if (xImg == null || yImg == null) {
                    return Compare_Internal(xImg, yImg);
                }

                // The "as string" cast turns a non-string attribute into null, so such an image
                // sorts among those with no filename.
                string xOriginalFilename = xImg.GetAttribute("OriginalFileName") as string;
                string yOriginalFilename = yImg.GetAttribute("OriginalFileName") as string;
                if (xOriginalFilename == null || yOriginalFilename == null) {
                    return Compare_Internal(xOriginalFilename, yOriginalFilename);
                }
                // String.Compare with no options uses the current culture, so the order can change
                // with the thread's culture settings.
                return String.Compare(xOriginalFilename, yOriginalFilename);
            }
        }

        /// <summary>
        /// Uses the same null ordering as the filename comparer, then compares the creation
        /// timestamps.
        /// </summary>
        private class CompareCreationDateHelper : IComparer<IProductCompoundInput> {
            public int Compare(IProductCompoundInput x, IProductCompoundInput y) {
                if (x == null || y == null) {
                    return Compare_Internal(x, y);
                }

                IProductInputImage xImg = x.ProductInputImage;
                IProductInputImage yImg = y.ProductInputImage;
                if (xImg == null || yImg == null) {
                    return Compare_Internal(xImg, yImg);
                }
                
                object xOptionalFileCreationDateTime = xImg.GetAttribute("OriginalFileCreationDateTime");
                object yOptionalFileCreationDateTime = yImg.GetAttribute("OriginalFileCreationDateTime");
                if (xOptionalFileCreationDateTime == null || yOptionalFileCreationDateTime == null) {
                    // Only reached when at least one timestamp is null; inputs without a date sort
                    // after dated ones.
                    return Compare_Internal(xOptionalFileCreationDateTime, yOptionalFileCreationDateTime);
                }
                // Unboxing requires the attribute to hold a DateTime; any other non-null type
                // throws InvalidCastException here.
                DateTime xFileCreationDateTime = (DateTime)xOptionalFileCreationDateTime;
                DateTime yFileCreationDateTime = (DateTime)yOptionalFileCreationDateTime;

                // An earlier x gives a negative result, so older inputs sort first.
                return DateTime.Compare(xFileCreationDateTime, yFileCreationDateTime);
            }
        }

        /// <summary>
        /// Nulls sort last: x null with y set returns 1, placing y first, and the reverse returns
        /// -1. Two nulls compare equal. Two non-nulls also return 0, but callers only get here when
        /// at least one is null.
        /// </summary>
        private static int Compare_Internal(object x, object y) {
            int ret = 0;
            if (x == null && y == null) {
                ret = 0;
            } else if (x == null) {
                ret = 1;
            } else if (y == null) {
                ret = -1;
            }
            return ret;
        }
    }
}
