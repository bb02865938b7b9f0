/*
 * Exposes a shopping-cart product's child data: calendar settings read from Definition, lazily
 * created child collections, package membership, external file references, input storage keys,
 * wrap amount and QR code text. Package parts are linked in two directions: AddPackageParts first
 * detaches a part from any previous package through that package's RemovePackageParts, then adds
 * it to mPackageItems and sets the part's back-reference. RemovePackageParts undoes a link only
 * when both sides agree. External file references are matched without regard to case by a lookup
 * that returns Count when nothing matches. Most mutators set Dirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using EpxCrossoverGlue;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Microsoft.Win32.SafeHandles;
using ROX;
using System.Windows.Forms;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public partial class ProductInfo : IProductInfo24, IHaveMetadataOnImageItems
    {
        public int NumberOfCalendarMonths
        {
            // Without a Definition the product reports zero calendar months rather than throwing.
            get { return Definition != null ? Definition.NumberOfCalendarMonths : 0; }
        }

        /// <summary>
        /// Converts the definition's per-month strings to enum values, ignoring case. For example,
        /// ["full", "ABBREVIATION", "x"] becomes Full, Abbreviation, SingleLetter. A missing
        /// Definition, a null list or an empty list all give null rather than an empty array.
        /// </summary>
        public CalendarDayNamesFormat[] CalendarDayNamesFormatByMonth
        {
            get
            {
                if (Definition == null)
                    return null;

                if (Definition.CalendarDayNamesFormatByMonth == null)
                {
                    return null;
                }

                if (Definition.CalendarDayNamesFormatByMonth.Length == 0)
                {
                    return null;
                }

                // The result has one slot per month string. Any string that is neither "Full" nor
                // "Abbreviation", including null, falls through to SingleLetter.
                CalendarDayNamesFormat[] arrFormats = new CalendarDayNamesFormat[Definition.CalendarDayNamesFormatByMonth.Length];
                for (int i = 0; i < Definition.CalendarDayNamesFormatByMonth.Length; i++)
                {
                    string strCalendarDayNamesFormat = Definition.CalendarDayNamesFormatByMonth[i];
                    if (string.Compare("Full", strCalendarDayNamesFormat, true) == 0)
                    {
                        arrFormats[i] = CalendarDayNamesFormat.Full;
                    }
                    else if (string.Compare("Abbreviation", strCalendarDayNamesFormat, true) == 0)
                    {
                        arrFormats[i] = CalendarDayNamesFormat.Abbreviation;
                    }
                    else
                    {
                        arrFormats[i] = CalendarDayNamesFormat.SingleLetter;
                    }
                }

                return arrFormats;
            }
        }

        public CalendarMonthCollection CalendarMonths
        {
            get
            {
                // Created on first read, so callers never get null and can add months straight
                // away.
                if (mCalendarMonths == null)
                {
                    mCalendarMonths = new CalendarMonthCollection();
                }
                return mCalendarMonths;
            }
        }

        public EIAOrderLineProdAttributeCollection EIAOrderLineProdAttributes
        {
            get
            {
                if (mEIAOrderLineProdAttributes == null)
                {
                    mEIAOrderLineProdAttributes = new EIAOrderLineProdAttributeCollection();
                }
                return mEIAOrderLineProdAttributes;
            }
        }

        public CreativeContentCollection CreativeContentItems
        {
            get
            {
                if (mCreativeContent == null)
                {
                    mCreativeContent = new CreativeContentCollection();
                }

                return mCreativeContent;
            }
        }

        /// <summary>
        /// Dirty is set even when the collection was never created and there was nothing to clear.
        /// </summary>
        public void ClearCalendarMonths()
        {
            if (mCalendarMonths != null)
            {
                mCalendarMonths.Clear();
            }
            Dirty = true;
        }

        #region ShoppingCartItemPackageParts

        /// <summary>
        /// Returns false if this product is not a package, or if any part could not be detached
        /// from its old package. Parts that do not implement IShoppingCartItemInternal are logged
        /// and skipped without changing the result. A null or empty argument returns true without
        /// touching Dirty.
        /// </summary>
        public bool AddPackageParts(params IShoppingCartItem[] arrPackageParts)
        {
            if (!IsAPackage)
            {
                Log.LogErr("ProductInfo.AddPackageParts was called against a non package type of ProductInfo  with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                return false;
            }

            if (arrPackageParts == null || arrPackageParts.Length == 0)
            {
                return true;
            }

            // Dirty is set before the loop, so it is set even if every part turns out to be
            // already present or is skipped.
            Dirty = true;

            bool bRet = true;

            foreach (IShoppingCartItem itemPart in arrPackageParts)
            {
                // A part already in this package is skipped, so adding the same part twice does
                // nothing.
                if (mPackageItems.Contains(itemPart))
                {
                    continue;
                }

                if (!(itemPart is IShoppingCartItemInternal))
                {
                    Log.LogErr("ProductInfo.AddPackageParts was not able add the package part with product identifier \"{0}\" and destination \"{1}\" because it does not implement IShoppingCartItemInternal,  so it will not be added to this package with product identifier \"{2}\" and destination \"{3}\"", itemPart.ProductTag, itemPart.ProductDestinationTag, ProductTag, ProductDestinationTag);
                    continue;
                }

                bool bContinue = true;

                if (bContinue)
                {
                    // A part owned by another package must leave it first so it never belongs to
                    // two packages at once. If the old owner is not an IProductInfo22, or its
                    // removal fails, this part is left out and the result becomes false. The
                    // remaining parts are still processed.
                    if (itemPart.ShoppingCartItemPackageIBelongTo != null)
                    {
                        IProductInfo22 pack = itemPart.ShoppingCartItemPackageIBelongTo as IProductInfo22;
                        if (pack == null || !pack.RemovePackageParts(itemPart))
                        {
                            Log.LogErr("ProductInfo.AddPackageParts was not able remove the package part with product identifier \"{0}\" and destination \"{1}\" from it's old package, so it will not be added to this package with product identifier \"{2}\" and destination \"{3}\"", itemPart.ProductTag, itemPart.ProductDestinationTag, ProductTag, ProductDestinationTag);

                            bRet = false;
                            bContinue = false; // based on feedback we are not continuing, but are just reporting the error back.
                        }
                    }
                }

                if (bContinue)
                {
                    // The list entry and the back-reference are set together because
                    // RemovePackageParts checks both before it will detach a part.
                    mPackageItems.Add(itemPart);
                    ((IShoppingCartItemInternal) itemPart).SetShoppingCartItemPackageIBelongTo(this);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns false for a non-package, or when any listed part is not linked to this package
        /// on both sides. An empty package returns true at once, without setting Dirty.
        /// </summary>
        public bool RemovePackageParts(params IShoppingCartItem[] arrPackageParts)
        {
            if (!IsAPackage)
            {
                Log.LogErr("ProductInfo.RemovePackageParts was called against a non package type of ProductInfo  with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                return false;
            }

            if (mPackageItems.Count == 0)
            {
                return true;
            }

            Dirty = true;

            // A null or empty argument means remove every part: the loop then runs over
            // ShoppingCartItemPackageParts instead of the argument.
            IShoppingCartItem[] arrToRemove = arrPackageParts != null && arrPackageParts.Length != 0 ? arrPackageParts : ShoppingCartItemPackageParts;

            bool retVal = true;

            foreach (IShoppingCartItem itemPart in arrToRemove)
            {
                if (!(itemPart is IShoppingCartItemInternal))
                {
                    Log.LogErr("ProductInfo.RemovePackageParts was not able to remove the package part with product identifier \"{0}\" and destination \"{1}\" because it does not implement IShoppingCartItemInternal.  It should never have been added to this package with product identifier \"{2}\" and destination \"{3}\"", itemPart.ProductTag, itemPart.ProductDestinationTag, ProductTag, ProductDestinationTag);
                    continue;
                }

                // A part is removed only when its back-reference points to this package and
                // mPackageItems holds it. Any other part is logged and makes the result false, but
                // the loop carries on with the rest.
                if (itemPart.ShoppingCartItemPackageIBelongTo == this)
                {
                    if (mPackageItems.Contains(itemPart))
                    {
                        mPackageItems.Remove(itemPart);
                        ((IShoppingCartItemInternal)itemPart).SetShoppingCartItemPackageIBelongTo(null);
                        continue;
                    }
                }

                Log.LogErr("ProductInfo.RemovePackageParts was not able remove the package part with product identifier \"{0}\" and destination \"{1}\" from this package with product identifier \"{2}\" and destination \"{3}\" because either it doesn't know about this package, or this package didn't know about it.", itemPart.ProductTag, itemPart.ProductDestinationTag, ProductTag, ProductDestinationTag);
                retVal = false;
            }

            return retVal;
        }
        #endregion

        #region External File Reference Management

        /// <summary>
        /// Dirty changes only when a list already exists, so clearing a product that never had
        /// references leaves it unchanged.
        /// </summary>
        public void ClearExternalFileRefs()
        {
            if (mExtFileRefs != null)
            {
                Dirty = true;
                mExtFileRefs.Clear();
            }
        }

        /// <summary>
        /// A null sequence is ignored. Each entry goes through RemoveExternalFileRef, so entries
        /// that do not match are silently skipped.
        /// </summary>
        public void RemoveExternalFileRefs(IEnumerable<string> extFileRefs)
        {
            if (extFileRefs == null)
            {
                return;
            }

            foreach (string extFileRef in extFileRefs)
            {
                RemoveExternalFileRef(extFileRef);
            }
        }

        /// <summary>
        /// A null sequence is ignored. Each entry goes through AddExternalFileRef, which drops
        /// empty strings and case-insensitive duplicates.
        /// </summary>
        public void AddExternalFileRefs(IEnumerable<string> extFileRefs)
        {
            if (extFileRefs == null)
            {
                return;
            }

            foreach (string extFileRef in extFileRefs)
            {
                AddExternalFileRef(extFileRef);
            }
        }

        /// <summary>
        /// IndexOfExternalFileRef returns Count when nothing matches, so an index below Count means
        /// a match was found. Only the first case-insensitive match is removed.
        /// </summary>
        private void RemoveExternalFileRef(string extFileRef)
        {
            var nIdx = IndexOfExternalFileRef(extFileRef);
            if (nIdx < ExtFileRefs.Count)
            {
                Dirty = true;
                ExtFileRefs.RemoveAt(nIdx);
            }
        }

        private void AddExternalFileRef(string extFileRef)
        {
            if (!string.IsNullOrEmpty(extFileRef))
            {
                // Adds the reference only when no entry matches it regardless of case. For
                // example, if "A.jpg" is stored, "a.JPG" is ignored and Dirty stays as it was.
                if (IndexOfExternalFileRef(extFileRef) == ExtFileRefs.Count)
                {
                    Dirty = true;
                    ExtFileRefs.Add(extFileRef);
                }
            }
        }

        /// <summary>
        /// Linear, case-insensitive scan. Reading ExtFileRefs here creates the list, and sets
        /// Dirty, the first time it is used.
        /// </summary>
        private int IndexOfExternalFileRef(string extFileRef)
        {
            int nIdx = 0;
            for (; nIdx < ExtFileRefs.Count; ++nIdx)
            {
                // The cast assumes every entry in the ArrayList is a string. Any other type throws
                // InvalidCastException.
                if (string.Compare((string)ExtFileRefs[nIdx], extFileRef, true) == 0)
                {
                    return nIdx;
                }
            }
            // otherwise return a value beyond the end of the array
            return nIdx;
        }

        /// <summary>
        /// The getter creates an empty list on first use and sets Dirty when it does. The setter
        /// sets Dirty for any value, and if null is assigned, the next read creates a new list.
        /// </summary>
        internal ArrayList ExtFileRefs
        {
            get
            {
                if (mExtFileRefs == null)
                {
                    Dirty = true;
                    mExtFileRefs = new ArrayList();
                }

                return mExtFileRefs;
            }

            set
            {
                Dirty = true;
                mExtFileRefs = value;
            }
        }

        #endregion

        public IProductDefinition Definition2
        {
            get { return Definition; }
        }

        /// <summary>
        /// Returns one key per input, in input order. A null input leaves a null slot at its
        /// position, and an input that is not a ProductInput makes the cast throw.
        /// </summary>
        public string[] InputStorageKeys
        {
            get
            {
                if (mInputs == null || mInputs.Count == 0)
                {
                    return new string[0];
                }

                string[] arrKeys = new string[mInputs.Count];
                for (int i = 0; i < mInputs.Count; i++)
                {
                    if (mInputs[i] != null)
                    {
                        arrKeys[i] = ((ProductInput)mInputs[i]).StorageKey;
                    }
                }

                return arrKeys;
            }
        }

        public bool IsWrapped
        {
            get { return Definition.IsWrapped; }
        }

        /// <summary>
        /// Unwrapped products report 0. For wrapped ones, the amount is computed once from the
        /// product and destination tags and cached in mWrapAmount.
        /// </summary>
        public double WrapAmount
        {
            get
            {
                if (!IsWrapped)
                {
                    return 0d;
                }

                if (!mWrapAmount.HasValue)
                {
                    mWrapAmount = GetWrapAmountForWrappedProduct(ProductTag, ProductDestinationTag);
                }

                return mWrapAmount.Value;
            }
            private set
            {
                // A negative value clears the cache instead of being stored, so the next read
                // recomputes it. For example, -1 gives null, while 2.5 is kept.
                mWrapAmount = value < 0d ? (double?)null : value;
            }
        }

        public WrapStyles WrapStyle
        {
            get { return mWrapStyle; }
            set { mWrapStyle = value; }
        }

        public int NumberOfQRCodes
        {
            get { return Definition != null ? Definition.NumberOfQRCodes : 0; }
        }

        /// <summary>
        /// Valid indexes run from 0 to NumberOfQRCodes - 1; with 3 codes, that is 0 to 2. Returns
        /// null when no text has been stored for a valid index.
        /// </summary>
        public string GetQRCodeText(int index)
        {
            if (NumberOfQRCodes == 0)
            {
                throw new InvalidOperationException("GetQRCodeText should not be called because there are no QRCode holes");
            }

            if (index < 0 || index >= NumberOfQRCodes)
            {
                throw new ArgumentOutOfRangeException("index", string.Format("The value passed in to GetQRCodeText must be at least zero and at most {0}, not {1}", NumberOfQRCodes - 1, index));
            }

            // FindQRCode maps the logical QR index to a position in QRCodes, and gives -1 when
            // there is no entry for it.
            int nIdx = QRCodes.FindQRCode(index);
            if (nIdx != -1)
            {
                return QRCodes[nIdx].Text;
            }

            return null;
        }

        public void SetQRCodeText(int index, string text)
        {
            if (NumberOfQRCodes == 0)
            {
                throw new InvalidOperationException("SetQRCodeText should not be called because there are no QRCode holes");
            }

            if (index < 0 || index >= NumberOfQRCodes)
            {
                throw new ArgumentOutOfRangeException("index", string.Format("The value passed in to SetQRCodeText must be at least zero and at most {0}, not {1}", NumberOfQRCodes - 1, index));
            }

            int nIdx = QRCodes.FindQRCode(index);
            // With no existing entry, blank or whitespace-only text creates nothing, but Dirty is
            // still set.
            if (nIdx == -1)
            {
                if (!string.IsNullOrEmpty(text) && !string.IsNullOrWhiteSpace(text))
                {
                    // Each new entry takes its QRCodeInfoFmCTS from the definition for the same
                    // index.
                    QRCodes.AddQRCode(new QRCode { IndexOrName = index, Text = text, QRCodeInfoFmCTS = Definition.GetQRCodeInfo(index) });
                }

                Dirty = true;
                return;
            }

            // An existing entry is updated in place, even to null or blank text; it is never
            // removed here.
            QRCodes[nIdx].Text = text;
            Dirty = true;
        }
    }
}
