/*
 * Holds the state of one product line in a shopping cart and the operations on it: image inputs, a
 * case-insensitive attribute table, text-hole values, finishing instructions, prices and bundle
 * membership. Almost every mutator sets Dirty before or while changing state. Many members read
 * the Definition property, which is built lazily from the product tag and an optional SpecFileName
 * attribute, so the product tag must usually be set first. Inputs live in a list of ProductInput
 * wrappers whose empty slots are kept as nulls, and indexes into that list are shared by the crop,
 * resolution, flag and preview methods. For CTS products, a preview can be rendered by walking the
 * thumbnail transform chain down to its CTS control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using EPXCROPCALCULATORLib;
using EpxCtsBorderInfo;
using IMXPRODUCTCTSCTRLLib;
using System.Diagnostics.CodeAnalysis;
using IMXPRODUCTWRAPCTRLLib;

using IBelongTo = Velneto.RetailPlatform.ObjectServices.ObjRef<Velneto.RetailPlatform.ShoppingCart.INet2RetailShoppingCartItem>;

namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// Designed to hold informaion about a single product in a shopping cart. Can contain more than one 
    /// of these in a single shopping cart, one class for each product & size combination that user wants to print
    /// </summary>
    public partial class ProductInfo : IProductInfo24, IProductInfo23, IProductInfo22, IProductInfo21, IProductInfo20, IProductInfo19, IProductInfo18, IProductInfo17, IProductInfo16, IProductInfo15, IProductInfo14, IProductInfo13, IProductInfo12, IProductInfo11, IProductInfo10, IProductInfo9, IProductInfo8, IProductInfo7, IProductInfo6, IProductInfo5, IProductInfo4, IProductInfo3, IProductInfo2, IProductInfo, IHaveMetadataOnImageItems, IGetChains, ILoadFromBusinessObject, ISummarize, IEditImage, IEditImage3, IConvertProduct, IConvertToROXObject, IConvertToROXOrderedItem, ILoadFromROXObject<ROX.Product>, IImageDataSupplier, ISupportBorderEdit, IPersistentObject, IPersistentObject3, IResource, IRenderable, IRenderableNeedsABoost, IShoppingCartItemInternal, IShoppingCartItem2, IShoppingCartItem, IConvertObject, IPrepareForConversion, INet2RetailShoppingCartItem
    {
        #region IProductInfo Members
        /// <summary>
        /// An override that is an empty string reads back as null, so callers see the same value
        /// whether it was never set or was cleared with "". For example, setting "" returns null,
        /// and setting "abc" returns "abc". The setter stores the value unchanged.
        /// </summary>
        public virtual string CreativeIdentifier
        {
            get
            {
                if (mCreativeIdentifierOverride != null && mCreativeIdentifierOverride.Length == 0)
                {
                    return null;
                }
                return mCreativeIdentifierOverride;
            }
            set
            {
                Dirty = true;
                mCreativeIdentifierOverride = value;
            }
        }


        /// <summary>
        /// Created on first read, so the getter never returns null, even after null was assigned.
        /// The next read replaces that null with a fresh empty collection.
        /// </summary>
        public virtual ModifierCollection Modifiers
        {
            get
            {
                if (mModifiers == null)
                {
                    mModifiers = new RetailPlatform.ShoppingCart.ModifierCollection();
                }
                return mModifiers;
            }
            set
            {
                Dirty = true;
                mModifiers = value;
            }
        }

        /// <summary>
        /// Throws unless IsCTSProduct is true. It builds the monitor-colour thumbnail chain, walks
        /// source links down to the transform whose Xform is the CTS control, and asks a
        /// border-info COM object to render the given hole within a maxSize by maxSize box. Those
        /// pixels are then copied into a new 32bpp premultiplied ARGB bitmap, which the caller owns
        /// and should dispose.
        /// </summary>
        public Image GetPreviewImageWithHole(int inputHoleIndex, int maxSize)
        {

            if (!IsCTSProduct)
            {
                throw new InvalidOperationException(
                    "GetPreviewImage can only be called on CTS products.");
            }

            ITransform pTransform = null;
            ITransform pTxSave = null;
            IEpxCtsBorderInfo2 pCtsBorderInfo = null;
            try
            {
                // Get the chain.
                pTransform = GetChain2(ColorSpaceNames.Monitor, ImageSize.Thumbnail, null);
                if (pTransform == null) throw new Exception(
                    "Problem calling GetChain2 for this ProductInfo.");

                // Find the CTS Control
                IImxProductCts pProductCtsCtrl =
                    pTransform.Xform as IImxProductCts;
                // Each step down the chain releases the transform it leaves, so only the current
                // one is held at any time. The finally block releases whichever one is held last.
                // Reaching the end of the chain without a CTS control throws.
                while (pProductCtsCtrl == null)
                {
                    pTxSave = pTransform;
                    pTransform = pTransform.GetSource();
                    pTxSave.Release();
                    if (pTransform == null) throw new Exception(
                        "Did not find CTS Control in preview image chain.");
                    pProductCtsCtrl = pTransform.Xform as IImxProductCts;
                }

                // Instantiate the Border Info Control.
                pCtsBorderInfo = new CEpxCtsBorderInfoClass() as IEpxCtsBorderInfo2;

                // Get the info we need
                object pData = null;
                int nWidth = 0;
                int nHeight = 0;
                double fTransWidthAtOrigRes = 0;
                double fTransHeightAtOrigRes = 0;
                double fContentWidthAtOrigRes = 0;
                double fContentHeightAtOrigRes = 0;
                ImxOrientation imxOrientation = default(ImxOrientation);
                // Only the returned width and height are used here. They size the bitmap that
                // CopyBits fills, so the two must agree. The other out values are ignored by this
                // method.
                pCtsBorderInfo.GetBorderInfo2(pProductCtsCtrl,
                                              inputHoleIndex,
                                              maxSize, maxSize,
                                              ref pData,
                                              ref nWidth, ref nHeight,
                                              ref fTransWidthAtOrigRes, ref fTransHeightAtOrigRes,
                                              ref fContentWidthAtOrigRes, ref fContentHeightAtOrigRes,
                                              ref imxOrientation);

                // Copy the bits.
                Bitmap image = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppPArgb);
                // Locking exposes the bitmap's pixel buffer, so the COM object can write straight
                // into it through Scan0. Passing the stride lets it place each row correctly.
                BitmapData imageData = image.LockBits(new Rectangle(0, 0, nWidth, nHeight),
                    ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
                pCtsBorderInfo.CopyBits((int)imageData.Scan0, imageData.Stride);
                image.UnlockBits(imageData);
                return image;
            }
            finally
            {
                // Release resources.
                if (pTransform != null)
                {
                    // Runs on both success and exception paths, releasing the transform still held
                    // after the walk. Earlier transforms were already released inside the loop.
                    pTransform.Release();
                }
                // Release the COM object completely so that it
                // does not hang on to its pixel buffer.
                do { ;} while (pCtsBorderInfo != null && Marshal.IsComObject(pCtsBorderInfo) &&   // an engine stand-in is no COM object
                    Marshal.ReleaseComObject(pCtsBorderInfo) > 0);
            }
        }

        /// <summary>
        /// True when the definition names a CTS file or a SpecFileName attribute has been set.
        /// Reads Definition, so the product tag normally needs to be set first.
        /// </summary>
        public bool IsCTSProduct
        {
            get
            {
                return (Definition.CtsFileName != null
                    || GetAttribute("SpecFileName") != null);
            }
        }

        /// <summary>
        /// A null or empty name throws. A null value deletes the attribute, and any other value is
        /// stored in a table whose keys ignore case. MultiPageGroupNumber is also mirrored into its
        /// own field. For example, SetAttribute("MultiPageGroupNumber", -5) recurses with null,
        /// which sets the field to -1 and removes the key.
        /// </summary>
        public virtual void SetAttribute(string attrName, Object attrValue)
        {
            if (attrName == null || attrName.Length == 0)
            {
                throw new ArgumentNullException("attrName", "Attribute name passed to ProductInfo.SetAttribute must not be null or empty");
            }

            Dirty = true;

            if (attrValue == null)
            {
                if (String.Compare(attrName, "MultiPageGroupNumber", true) == 0)
                {
                    // Special case setting multi page group number to -1, we'll treat it the same
                    // as setting it to null
                    mMultiPageGroupNumber = -1;
                }

                if (mAttributes == null)
                {
                    return;
                }

                // Removing a key that is not present does nothing; any exception from the table is
                // swallowed.
                try
                {
                    mAttributes.Remove(attrName);
                }
                catch
                {
                }
            }
            else
            {
                // For this name, the value must be a boxed int. Any other type fails the cast with
                // InvalidCastException before anything is stored.
                if (String.Compare(attrName, "MultiPageGroupNumber", true) == 0)
                {
                    // Special case setting multi page group number, store it off directly in the member variable as well
                    if ((int)attrValue < 0)
                    {
                        // Special case setting multi page group number to less than 0, interpretted the same as null
                        SetAttribute(attrName, null);
                        return;
                    }
                    mMultiPageGroupNumber = (int)attrValue;
                }

                if (mAttributes == null)
                {
                    // Created lazily with a case-insensitive comparer, so "specfilename" and
                    // "SpecFileName" refer to the same entry.
                    mAttributes = new Hashtable(new CaseInsensitiveEqualityComparer());
                }
                mAttributes[attrName] = attrValue;
            }
        }

        /// <summary>
        /// Returns an empty array rather than null when nothing is stored. Names come out in
        /// hashtable enumeration order, not insertion order.
        /// </summary>
        public String[] GetAttributeNames()
        {
            if (mAttributes == null)
            {
                return new string[0];
            }

            String[] rtn = new string[mAttributes.Count];
            int ixRtn = 0;
            foreach (DictionaryEntry entry in mAttributes)
            {
                rtn[ixRtn++] = (String)entry.Key;
            }

            return rtn;
        }

        /// <summary>
        /// Lookup ignores case. Both a missing table and a missing key give null, so a stored null
        /// cannot be told apart from an absent attribute (SetAttribute never stores null anyway).
        /// </summary>
        public virtual object GetAttribute(string attrName)
        {
            if (attrName == null)
            {
                throw new ArgumentNullException("attrName", "The attribute name passed to ProductInfo.GetAttribute may not be null");
            }

            if (mAttributes == null)
            {
                return null;
            }

            Object rtn = null;
            try
            {
                rtn = mAttributes[attrName];
            }
            catch
            {
            }
            return rtn;
        }

        /// <summary>
        /// Zero when no definition can be built, for example before the product tag is set.
        /// </summary>
        public virtual int MaxNumberOfInputs
        {
            get
            {
                return Definition == null ? 0 : Definition.InputCount;
            }
        }

        public virtual int ImagesInProduct
        {
            get
            {
                return MaxNumberOfInputs;
            }
        }

        /// <summary>
        /// Counts only filled slots. For example, slots [A, null, B] give 2 while MaxNumberOfInputs
        /// may be 3. Holes left by the indexer or RemoveInput are not counted.
        /// </summary>
        public virtual int CurrentNumberOfInputs
        {
            get
            {
                if (Definition == null)
                {
                    return 0;
                }

                int rtn = 0;
                foreach (object zIn in mInputs)
                {
                    if (zIn != null)
                    {
                        ++rtn;
                    }
                }

                return rtn;
            }
        }

        public virtual int ImagesCurrentlyInProduct
        {
            get
            {
                return CurrentNumberOfInputs;
            }
        }

        /// <summary>
        /// The getter returns null for an index past the end of the list or an empty slot. The
        /// setter pads the list with nulls up to the index and wraps the value in a new
        /// ProductInput. For example, with InputCount 3 and an empty list, setting [2]=X gives
        /// [null, null, X]. Assigning null leaves a hole and does not shrink the list.
        /// </summary>
        public virtual IConvertProductInput this[int index]     // Index is 0-based here
        {
            get
            {
                if (index < 0)
                {
                    throw new Exception("Negative index value passed to indexer method of ProductInfo");
                }

                if (index < mInputs.Count)
                {
                    ProductInput input = mInputs[index] as ProductInput;
                    if (input == null)
                    {
                        return null;
                    }
                    return (IConvertProductInput) input.InputObj;
                }
                return null;
            }
            set
            {
                if (index < 0)
                {
                    throw new Exception("Negative index value passed to indexer method of ProductInfo");
                }

                if (Definition == null)
                {
                    throw new Exception("You cannot insert inputs into a ProductInfo before setting the ProductTag property");
                }

                // Writes are limited to the definition's input count. Reads are not, and simply
                // return null past the end.
                if (index >= Definition.InputCount)
                {
                    throw new Exception("Index value " + index + " is invalid for product \"" + mProductNameTag + "\" which accepts only " + Definition.InputCount + " inputs");
                }

                Dirty = true;

                while (mInputs.Count <= index)
                {
                    mInputs.Add(null);
                }
                mInputs[index] = (value == null ? null : new ProductInput(value));
            }
        }

        /// <summary>
        /// Fills the first empty slot, otherwise appends while the list is shorter than the
        /// definition's input count. Returns false when every allowed slot is taken. No check is
        /// made for the same input already being present, so it can occupy two slots.
        /// </summary>
        public virtual bool AddInput(IConvertProductInput input)
        {
            if (input == null)
            {
                throw new Exception("Null IConvertProductInput reference passed to ProductInfo.AddInput");
            }

            if (Definition == null)
            {
                throw new Exception("You cannot insert inputs into a ProductInfo before setting the ProductTag property");
            }

            Dirty = true;

            // Find an empty bucket
            for (int i = 0; i < mInputs.Count; ++i)
            {
                // Holes come from the indexer setter and RemoveInput. Reusing them keeps the
                // indexes of existing inputs stable.
                object curInput = mInputs[i];
                if (curInput == null)
                {
                    mInputs[i] = new ProductInput(input);
                    return true;
                }
            }

            // No empty bucket found, try to add at the end
            if (mInputs.Count < Definition.InputCount)
            {
                // Appending is allowed only up to the definition's InputCount, which caps how many
                // slots the list can grow to.
                mInputs.Add(new ProductInput(input));
                return true;
            }

            // No success
            return false;
        }

        /// <summary>
        /// The argument must also implement IConvertProductInput, otherwise ArgumentException is
        /// thrown. The bool from AddInput is discarded, so a full product ignores the image without
        /// error, though Dirty is still set.
        /// </summary>
        public virtual void AddImage(IImageDataSupplier image)
        {
            IConvertProductInput convInput = image as IConvertProductInput;
            if (convInput == null)
            {
                throw new ArgumentException("The object passed to ProductInfo.AddImage must implement IConvertProductInput");
            }

            Dirty = true;
            AddInput(convInput);
        }

        /// <summary>
        /// Matches by reference, not by equality, and clears only the first matching slot. Later
        /// inputs keep their indexes because a null hole is left behind.
        /// </summary>
        public virtual bool RemoveInput(IConvertProductInput input)
        {
            if (input == null)
            {
                return false;
            }

            for (int i = 0; i < mInputs.Count; ++i)
            {
                ProductInput pInput = mInputs[i] as ProductInput;
                if (pInput != null && Object.ReferenceEquals(pInput.InputObj, input))
                {
                    Dirty = true;
                    mInputs[i] = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches by reference like RemoveInput but deletes the slot, so later inputs shift down.
        /// For example, removing A from [A, B, C] leaves [B, C] with B at index 0, and per-index
        /// data such as flags moves along with it.
        /// </summary>
        public virtual bool RemoveInputNoHoles(IConvertProductInput input)
        {
            if (input == null)
            {
                return false;
            }

            for (int i = 0; i < mInputs.Count; ++i)
            {
                ProductInput pInput = mInputs[i] as ProductInput;
                if (pInput != null && Object.ReferenceEquals(pInput.InputObj, input))
                {
                    Dirty = true;
                    mInputs.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An index at or past the end is ignored silently. The slot is deleted rather than nulled,
        /// so later inputs shift down by one.
        /// </summary>
        public virtual void RemoveInputAt(int index)
        {
            if (mInputs == null || mInputs.Count <= index)
            {
                return;
            }

            Dirty = true;
            mInputs.RemoveAt(index);
        }

        public virtual void RemoveImage(IImageDataSupplier image)
        {
            IConvertProductInput convInput = image as IConvertProductInput;
            RemoveInput(convInput);
        }

        /// <summary>
        /// Membership is by reference identity against each wrapper's InputObj; null always gives
        /// false.
        /// </summary>
        public virtual bool ProductHasInput(IConvertProductInput targetInput)
        {
            if (targetInput == null)
            {
                return false;
            }

            for (int i = 0; i < mInputs.Count; ++i)
            {
                ProductInput input = mInputs[i] as ProductInput;
                if (input != null && Object.ReferenceEquals(input.InputObj, targetInput))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A supplier that does not implement IConvertProductInput becomes null here and so reports
        /// false.
        /// </summary>
        public virtual bool ImageAddedToProduct(IImageDataSupplier image)
        {
            IConvertProductInput convInput = image as IConvertProductInput;
            return ProductHasInput(convInput);
        }

        /// <summary>
        /// The hole count comes from the definition, while TextHoleValueCount counts the values
        /// actually stored. The two can differ, for example when some holes are unfilled.
        /// </summary>
        public virtual int TextHolesInProduct
        {
            get
            {
                if (Definition == null)
                {
                    return 0;
                }
                return Definition.TextHoleCount;
            }
        }

        public virtual int TextHoleValueCount
        {
            get
            {
                if (mTextHoleValues == null)
                {
                    return 0;
                }
                return mTextHoleValues.Count;
            }
        }

        /// <summary>
        /// Passing a null value deletes that hole's text. Unlike attributes, hole names here are
        /// case-sensitive, because this table is created without a comparer. Names are not checked
        /// against the definition's holes, and Dirty is set even when there is nothing to delete.
        /// </summary>
        public virtual void SetText(string textHoleName, string textHoleValue)
        {
            if (textHoleName == null)
            {
                throw new Exception("Null text hole name passed to ProductInfo.SetText");
            }

            if (Definition == null)
            {
                throw new Exception("You must set the product tag of a ProductInfo before calling SetText against it");
            }

            Dirty = true;

            if (textHoleValue == null)
            {
                // special way to delete the decoration
                if (mTextHoleValues == null)
                {
                    return;
                }
                mTextHoleValues.Remove(textHoleName);
            }
            else
            {
                if (mTextHoleValues == null)
                {
                    mTextHoleValues = new Hashtable();
                }
                mTextHoleValues[textHoleName] = textHoleValue;
            }
        }

        public virtual string GetText(string textHoleName)
        {
            if (textHoleName == null)
            {
                throw new Exception("null text hole name passed to ProductInfo.GetText");
            }

            if (mTextHoleValues == null)
            {
                return null;
            }

            // Returns null for an unknown hole instead of letting the cast below run on a missing
            // entry.
            if (!mTextHoleValues.Contains(textHoleName))
            {
                return null;
            }
            
            string rtn = (string) mTextHoleValues[textHoleName];
            return rtn;
        }

        /// <summary>
        /// Flattens entries into name, value pairs. For example, two holes give [n1, v1, n2, v2] of
        /// length 4. With nothing stored it returns null, unlike GetAttributeNames, which returns
        /// an empty array.
        /// </summary>
        public virtual string[] GetTextHoleNamesAndValues()
        {
            if (mTextHoleValues == null || mTextHoleValues.Count == 0)
            {
                return null;
            }

            String[] rtn = new String[2 * mTextHoleValues.Count];
            int ixRtn = 0;
            foreach (DictionaryEntry element in mTextHoleValues)
            {
                rtn[ixRtn++] = (String)element.Key;
                rtn[ixRtn++] = (String)element.Value;
            }

            return rtn;
        }

        /// <summary>
        /// Only inputs that are ProductEdits carry a print-full-image flag. Out-of-range slots,
        /// empty slots and other input types all give false.
        /// </summary>
        public virtual bool WillPrintFullImage(int imageIndex)
        {
            if (imageIndex < 0)
            {
                throw new Exception("Negative index value passed to ProductInfo.WillPrintFullImage");
            }

            if (Definition == null)
            {
                throw new Exception("You must defined the ProductTag before calling WillPrintFullImage");
            }

            if (imageIndex >= mInputs.Count)
            {
                return false;
            }

            ProductInput input = mInputs[imageIndex] as ProductInput;
            if (input == null)
            {
                return false;
            }

            ProductEdits pe = input.InputObj as ProductEdits;
            if (pe == null)
            {
                return false;
            }

            return pe.PrintFullImage;
        }


        /// <summary>
        /// Uses the overload below with print-full-image allowed.
        /// </summary>
        public virtual void ApplyDefaultCrop(int inputImageIndex)
        {
            ApplyDefaultCrop(inputImageIndex, true);
        }

        /// <summary>
        /// Applies the default crop for an indicated product using current isolations with fix for fitting the content into the image viewer (AsFitToImage) if current crop didn't fit
        /// </summary>
        /// <param name="inputImageIndex">image input to apply crop to</param>
        /// <param name="bAllowPrintFullImage">should it respect the printfull flag if one has been set on the edits for this input</param>
        public virtual void ApplyDefaultCrop(int inputImageIndex, bool bAllowPrintFullImage)
        {
            // Unlike ResolutionOK, every missing precondition throws. That covers a negative
            // index, an unset tag, no inputs, an index past the list, an empty slot, and an input
            // that is not a BaseImageEditor.
            if (inputImageIndex < 0)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop(" + inputImageIndex + ") called");
            }

            if (mProductNameTag == null || mProductNameTag.Length == 0)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop called, but product tag not yet set");
            }

            if (mInputs == null)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop called, but no images have been assigned to product yet");
            }

            if (mInputs.Count <= inputImageIndex)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop(" + inputImageIndex + ") called, but highest image index assigned is " + mInputs.Count);
            }

            ProductInput prodInput = mInputs[inputImageIndex] as ProductInput;
            if (prodInput == null)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop(" + inputImageIndex + ") called, but this product input is currently null");
            }

            BaseImageEditor baseEditor = prodInput.InputObj as BaseImageEditor;
            if (baseEditor == null)
            {
                throw new Exception("ProductInfo.ApplyDefaultCrop called, but specified product input is not a BaseImageEditor object");
            }

            // A custom spec file, when set, is passed through so the crop is computed against it
            // instead of the tag's standard spec. The destination, rotation and wrap settings are
            // forwarded as well.
            String strSpecFileOverride = GetAttribute("SpecFileName") as String;
            ApplyDefaultCrop(baseEditor, mProductNameTag, strSpecFileOverride, ProductDestinationTag,
                inputImageIndex, NoDefaultCropBoxRotation, bAllowPrintFullImage, WrapStyle, WrapAmount);
        }

        /// <summary>
        /// Missing inputs give false rather than throwing. An input that is not ProductEdits is
        /// reported as OK, and the check is delegated to the static overload together with the
        /// current definition.
        /// </summary>
        public virtual bool ResolutionOK(int inputImageIndex)
        {
            if (inputImageIndex < 0)
            {
                throw new Exception("ProductInfo.ResolutionOK(" + inputImageIndex + ") called");
            }

            if (mProductNameTag == null || mProductNameTag.Length == 0)
            {
                throw new Exception("ProductInfo.ResolutionOK called, but product tag not yet set");
            }

            if (mInputs == null)
            {
                return false;
            }

            if (mInputs.Count <= inputImageIndex)
            {
                return false;
            }

            ProductInput prodInput = mInputs[inputImageIndex] as ProductInput;
            if (prodInput == null)
            {
                return false;
            }

            ProductEdits pEdit = prodInput.InputObj as ProductEdits;
            if (pEdit == null)
            {
                // Assume open nupsize rectangles are indeed "resolution OK"
                return true;
            }

            return ResolutionOK(pEdit, mProductNameTag, ProductDestinationTag, inputImageIndex, 
                Definition);
        }

        /// <summary>
        /// If all inputs are resolution OK, returns true, else false
        /// </summary>
        public bool ProductResolutionOK
        {
            // True when there are no inputs. Empty slots are skipped, and the loop stops at the
            // first input whose resolution fails.
            get
            {
                if (mInputs == null)
                {
                    return true;
                }

                for (int i = 0; i < mInputs.Count; ++i)
                {
                    object curInput = mInputs[i];
                    // skip nulls because they don't really have any info to check
                    if (curInput != null)
                    {
                        if (!ResolutionOK(i))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The array is stored by reference, so changing its elements later does not set Dirty;
        /// only assigning a new array does.
        /// </summary>
        public string[] BackPrintLines
        {
            get
            {
                return mBackPrintLines;
            }
            set
            {
                Dirty = true;
                mBackPrintLines = value;
            }
        }



        // This is for supporting bundle products.
        public virtual bool IsABundle
        {
            // Throws NotSupportedException when no definition exists, so every bundle member below
            // that checks IsABundle also throws before the tag is set.
            get
            {
                if (Definition == null)
                {
                    throw new System.NotSupportedException("You cannot find out if this is a bundle before setting the ProductTag property");
                }
                return Definition.IsABundle;
            }
        }
        /// <summary>
        /// For a non-bundle, the getter and setter both log a warning and do nothing, and the
        /// getter returns null. The setter replaces the whole set: it detaches every current part
        /// and then attaches the new ones, throwing if either step reports a failure.
        /// </summary>
        public virtual IProductInfo2[] BundleParts
        {
            get
            {
                if (!this.IsABundle)
                {
                    Log.LogWarn("ProductInfo.BundleParts - get -  was called against a non bundle type of ProductIfno with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                    return null;
                }
                return mBundleProductInfos.ToArray();
            }
            set
            {
                // This removes all the parts and then add the new parts from the call.
                if (!this.IsABundle)
                {
                    Log.LogWarn("ProductInfo.BundleParts - set -  was called against a non bundle type of ProductIfno with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                    return;
                }
                Dirty = true;
                if (!this.RemoveBundleParts(null))
                {
                    throw new Exception("Failed to RemoveBundleParts");
                }
                if (!this.AddBundleParts(value))
                {
                    throw new Exception("Failed to AddBundleParts");
                }
            }
        }

        /// <summary>
        /// For a product that is not a bundle, the setter ignores the value without error. For a
        /// bundle, a negative id throws. A definition is required in both cases.
        /// </summary>
        public int BundleGroupId
        {
            get
            {
                return mBundleGroupId;
            }
            set
            {
                if (this.Definition == null)
                {
                    throw new Exception("You must set the ProductTag before setting the BundleGroupId");
                }
                if (IsABundle)
                {
                    if (value < 0)
                    {
                        throw new ArgumentException("Cannot set a negative bundle group id.");
                    }
                    Dirty = true;
                    mBundleGroupId = value;
                }
            }
        }

        /// <summary>
        /// A back-reference to the owning bundle, set only through AddBundleParts and cleared by
        /// RemoveBundleParts.
        /// </summary>
        public IProductInfo2 BundleIBelongTo
        {
            get
            {
                return mBundleIBelongTo == null ? null : mBundleIBelongTo.p;
            }
        }
        /// <summary>
        /// Processes every part and returns false if any part failed, without stopping at the first
        /// failure. A part already in this bundle is skipped. A part that has a PrimaryProductInfo
        /// is rejected, and a part owned by another bundle is first detached from it. A null or
        /// empty argument returns true without setting Dirty.
        /// </summary>
        public bool AddBundleParts(params IProductInfo2[] arrBundleParts)
        {
            if (!this.IsABundle)
            {
                Log.LogErr("ProductInfo.AddBundleParts was called against a non bundle type of ProductInfo  with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                return false;
            }

            if (arrBundleParts == null || arrBundleParts.Length == 0)
            {
                return true;
            }

            Dirty = true;
            bool rtn = true;
            foreach (IProductInfo2 pi in arrBundleParts)
            {
                if (!mBundleProductInfos.Contains(pi))
                {
                    bool ok = true;

                    IProductInfo4 pPI = pi as IProductInfo4;
                    // Bundle membership and a primary product link exclude each other; the
                    // PrimaryProductInfo setter enforces the same rule from the other side.
                    if (null != pPI && null != pPI.PrimaryProductInfo)
                    {
                        Log.LogErr("ProductInfo.AddBundleParts was not able add the bundle part with product identifier \"{0}\" and destination \"{1}\" to this bundle with product identifier \"{2}\" and destination \"{3}\" because it was already related to a primary product info.", ((IProductInfo)pi).ProductTag, ((IProductInfo)pi).ProductDestinationTag, this.ProductTag, this.ProductDestinationTag);
                        rtn = false;
                        ok = false;
                    }

                    if (ok && pi.BundleIBelongTo != null)
                    {
                        if (!pi.BundleIBelongTo.RemoveBundleParts(pi))
                        {
                            Log.LogErr("ProductInfo.AddBundleParts was not able remove the bundle part with product identifier \"{0}\" and destination \"{1}\" from it's old bundle, so it will not be added to this bundle with product identifier \"{2}\" and destination \"{3}\"", ((IProductInfo)pi).ProductTag, ((IProductInfo)pi).ProductDestinationTag, this.ProductTag, this.ProductDestinationTag);
                            rtn = false;
                            ok = false;
                        }
                    }

                    if (ok)
                    {
                        mBundleProductInfos.Add(pi);

                        ProductInfo pInfo = pi as ProductInfo;
                        if (pInfo != null)
                        {
                            // The back-reference is a field on the concrete class, so only
                            // ProductInfo parts can be linked. Any other implementation is taken
                            // back out of the list in the else branch.
                            pInfo.mBundleIBelongTo = new ObjRef<IProductInfo2>(this);
                            pInfo.Dirty = true;
                        }
                        else
                        {
                            mBundleProductInfos.Remove(pi);
                            Log.LogErr("ProductInfo.AddBundleParts was not able create a link from the bundle part with product identifier \"{0}\" and destination \"{1}\" to this bundle with product identifier \"{2}\" and destination \"{3}\" because the bundle part is not a ProductInfo.", ((IProductInfo)pi).ProductTag, ((IProductInfo)pi).ProductDestinationTag, this.ProductTag, this.ProductDestinationTag);
                            rtn = false;
                        }
                    }

                }
            }

            return rtn;
        }

        /// <summary>
        /// A null or empty argument means all current parts. Each part must point back to this
        /// bundle and also be in its list, otherwise the failure is logged and the result becomes
        /// false. The remaining parts are still processed.
        /// </summary>
        public bool RemoveBundleParts(params IProductInfo2[] arrBundleParts)
        {
            if (!this.IsABundle)
            {
                Log.LogErr("ProductInfo.RemoveBundleParts was called against a non bundle type of ProductInfo  with product identifier \"{0}\" and destination \"{1}\"", ProductTag, ProductDestinationTag);
                return false;
            }

            if (mBundleProductInfos.Count == 0)
            {
                return true;
            }

            Dirty = true;
            IProductInfo2[] bps = arrBundleParts == null || arrBundleParts.Length == 0 ? BundleParts : arrBundleParts;

            bool rtn = true;
            foreach (IProductInfo2 pi in bps)
            {
                // The comparison is by reference against this instance, so a part linked to a
                // different bundle object fails here even if it is equivalent.
                if (pi.BundleIBelongTo == this && mBundleProductInfos.Contains(pi))
                {
                    mBundleProductInfos.Remove(pi);
                    ProductInfo pInfo = pi as ProductInfo;
                    if (pInfo != null)
                    {
                        pInfo.mBundleIBelongTo = null;
                        pInfo.Dirty = true;
                    }
                    else
                    {
                        // The link cannot be cleared on a type that is not ProductInfo, so the
                        // part is put back into the list to keep both sides consistent.
                        mBundleProductInfos.Add(pi);
                        Log.LogErr("ProductInfo.RemoveBundleParts was not able destroy the link from the bundle part with product identifier \"{0}\" and destination \"{1}\" to this bundle with product identifier \"{2}\" and destination \"{3}\" because the bundle part is not a ProductInfo.", ((IProductInfo)pi).ProductTag, ((IProductInfo)pi).ProductDestinationTag, this.ProductTag, this.ProductDestinationTag);
                        rtn = false;
                    }
                }
                else
                {
                    Log.LogErr("ProductInfo.RemoveBundleParts was not able remove the bundle part with product identifier \"{0}\" and destination \"{1}\" from this bundle with product identifier \"{2}\" and destination \"{3}\" because either it doesn't know about this bundle, or this bundle didn't know about it.", ((IProductInfo)pi).ProductTag, ((IProductInfo)pi).ProductDestinationTag, this.ProductTag, this.ProductDestinationTag);
                    rtn = false;
                }
            }

            return rtn;
        }

        /// <summary>
        /// Flags are stored on the ProductInput wrapper, not on the input object. An index past the
        /// end or an empty slot gives zero flags.
        /// </summary>
        public ProductInputFlags GetProductInputFlags(int inputIndex)
        {
            if (inputIndex < 0)
            {
                throw new Exception("Negative index value passed to ProductInfo.GetProductInputFlags");
            }

            if (inputIndex < mInputs.Count)
            {
                ProductInput input = mInputs[inputIndex] as ProductInput;
                if (input == null)
                {
                    return (ProductInputFlags)0;
                }
                return (ProductInputFlags) input.Flags;
            }
            return (ProductInputFlags)0;
        }

        /// <summary>
        /// Throws for an index past the end or an empty slot, since there is no wrapper to hold the
        /// flags. Replacing an input through the indexer creates a new wrapper, which drops its
        /// flags.
        /// </summary>
        public void SetProductInputFlags(int inputIndex, ProductInputFlags flags)
        {
            if (inputIndex < 0)
            {
                throw new Exception("Negative index value passed to ProductInfo.SetProductInputFlags");
            }

            if (inputIndex < mInputs.Count)
            {
                ProductInput input = mInputs[inputIndex] as ProductInput;
                if (input != null)
                {
                    Dirty = true;
                    input.Flags = (int) flags;
                    return;
                }
            }
            throw new Exception("ProductInfo.SetProductInputFlags(inputIndex=" + inputIndex + ",flags=" + flags + ") called, but the specified input is currently null -- you cannot set flags on null inputs");
        }

        /// <summary>
        /// The setter throws while this product belongs to a bundle. It casts the value to
        /// IProductInfo4, so a value of any other type fails with InvalidCastException.
        /// </summary>
        public virtual IProductInfo PrimaryProductInfo
        {
            get
            {
                if (null == mPrimaryProductInfo)
                    return null;
                return mPrimaryProductInfo.p;
            }

            set
            {
                if (null != mBundleIBelongTo && null != mBundleIBelongTo.p)
                    throw new Exception("Cannot set PrimaryProductInfo on a product that is part of a bundle (product \"" + (mProductNameTag != null ? mProductNameTag : "unknown\"")); 
                Dirty = true;
                mPrimaryProductInfo = new ObjRef<IProductInfo4>((IProductInfo4)value);
            }
        }

        /// <summary>
        /// The previous spec file's external reference is always removed first. A non-empty name is
        /// stored as the SpecFileName attribute and the definition is rebuilt with it; an empty or
        /// null name clears the attribute and the cached definition, so the next read rebuilds from
        /// the tag alone.
        /// </summary>
        public virtual void SetSpecFileName(String fName, bool bIsExternalFileRef)
        {
            Dirty = true;

            RemoveExternalFileRef(GetAttribute("SpecFileName") as String);

            if (fName != null && fName.Length > 0)
            {
                // A  specfilename does, in fact, have a different definition tahn the standard 
                // ProductTag dictated definition, so we set that attribute and recreate our definition
                SetAttribute("SpecFileName", fName);

                // Reading Definition here can build it lazily, and that build already sees the
                // SpecFileName attribute set on the line above.
                if (Definition != null)
                {
                    Definition = new ProductDefinition(Definition, fName);
                }

                if (bIsExternalFileRef)
                {
                    AddExternalFileRef(fName);
                }
            }
            else
            {
                // remove any custom defs
                SetAttribute("SpecFileName", null);
                Definition = null;
            }
        }

        /// <summary>
        /// If the specfile is != null, then this should probably be set to whatever product we come out as being.
        /// </summary>
        public string FulfilledProductTag
        {
            // Falls back to the product tag when the FulfilledProductIdentifier attribute is
            // missing or empty. The setter accepts null, which removes the attribute; any other
            // value must resolve to a product definition or the setter throws.
            get
            {
                Object o = GetAttribute("FulfilledProductIdentifier");
                if (o != null && ((string)o).Length > 0)
                {
                    return (string)o;
                }
                return mProductNameTag;
            }
            set
            {
                // The value must be the actual product tag, not an alias.
                if (value != null && ProductDefinitions.ProductDefinitions.GetDefinition(value) == null)
                {
                    throw new 
                    Exception("While in ProductInfo.FulfilledProductTag, could not get product definition for identifier \"" + value + "\"");
                }

                Dirty = true;
                SetAttribute("FulfilledProductIdentifier", value);
            }
        }

		/// <summary>
		/// Routed through SetAttribute, so any negative value is stored as -1 and the attribute is
		/// removed. The getter reads the mirrored field.
		/// </summary>
		public int MultiPageGroupNumber
        {
            get
            {
                return mMultiPageGroupNumber;
            }
            set
            {
                Dirty = true;
                SetAttribute("MultiPageGroupNumber", value);
            }
        }

        /// <summary>
        /// Built on first read and cached. It uses the SpecFileName attribute when that is a
        /// non-empty string and the plain tag definition otherwise, and it stays null while no
        /// product tag is set. Only SetSpecFileName resets it here.
        /// </summary>
        public ProductDefinition Definition
        {
            get
            {
                if (mProdDef == null)
                {
                    //let's get the Def, if all happens Lazily
                    Object o = GetAttribute("SpecFileName");
                    if ((o != null) && (o is string) && (!String.IsNullOrEmpty((String)o)))
                        // if o has a string, and it's not an empty string, we use the custom definition
                        mProdDef = mProductNameTag == null ? null : new ProductDefinition(mProductNameTag, (string)o);
                    else
                        // either, there was no spec file name, or, it was an empty string - we want the default
                        mProdDef = mProductNameTag == null ? null : new ProductDefinition(mProductNameTag);
                }
                return mProdDef;
            }
            private set
            {
                mProdDef = value;
            }
        }

        public int ProductFamily
        {
            get
            {
                return Definition == null ? 0 : Definition.ProductFamily;
            }
        }

        public IBusinessObj ProductBO
        {
            get
            {
                return mLastBO;
            }
        }

        #region IDynamicProductInfo Members
        /// <summary>
        /// Reports zero without creating the collection, unlike Charges, which creates it on first
        /// read.
        /// </summary>
        public int NumberOfCharges
        {
            get
            {
                return this.mCharges != null ? this.mCharges.Count : 0;
            }
        }
        public ChargeCollection Charges
        {
            get
            {
                if (mCharges == null)
                {
                    mCharges = new ChargeCollection();
                }

                return mCharges;
            }
        }

        public ProductType ProductType
        {
            get
            {
                return mProductType;
            }
            set
            {
                Dirty = true;
                mProductType = value;
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                Dirty = true;
                mName = value;
            }
        }

        public string UPC
        {
            get
            {
                return mUPC;
            }
            set
            {
                Dirty = true;
                mUPC = value;
            }
        }

        /// <summary>
        /// Any negative value is normalised to -1. For example, -0.5 is stored as -1, while 0 is
        /// kept as 0.
        /// </summary>
        public virtual decimal UnitPrice
        {
            get
            {
                return this.mUnitPrice;
            }
            set
            {
                Dirty = true;

                if (value < 0)
                {
                    mUnitPrice = -1;
                }
                else
                {
                    mUnitPrice = value;
                }
            }
        }
        /// <summary>
        /// Uses the same rule as UnitPrice: negatives are stored as -1 and zero or positive values
        /// are kept.
        /// </summary>
        public virtual decimal TotalPrice
        {
            get
            {
                return this.mTotalPrice;
            }
            set
            {
                Dirty = true;

                if (value < 0)
                {
                    mTotalPrice = -1;
                }
                else
                {
                    mTotalPrice = value;
                }

            }
        }
        #endregion

        /// <summary>
        /// A null value is stored as an empty string. Names ignore case, so setting "Coating" after
        /// "coating" replaces the earlier entry instead of adding a second one.
        /// </summary>
        public virtual void SetFinishingInstruction(string localizedName, string localizedValue)
        {
            if (localizedName == null || localizedName.Length == 0)
            {
                throw new ArgumentNullException("localizedName", "Localized name passed to ProductInfo.SetFinishingInstruction must not be null or empty");
            }

            Dirty = true;

            localizedValue = localizedValue == null ? "" : localizedValue;

            // Create a new collection.
            if (mFinishingInstructions == null)
            {
                mFinishingInstructions = new Hashtable(new CaseInsensitiveEqualityComparer());
            }

            // Add the instruction to the collection.
            mFinishingInstructions[localizedName] = localizedValue;
        }

        /// <summary>
        /// Fills two parallel arrays in which index i of names pairs with index i of values, in
        /// hashtable enumeration order. Both arrays are empty, never null, when nothing is stored.
        /// </summary>
        public virtual void GetFinishingInstruction(out string[] localizedNames, out string[] localizedValues)
        {
            if (mFinishingInstructions == null || mFinishingInstructions.Count == 0)
            {
                localizedNames = new string[0];
                localizedValues = new string[0];
                return;
            }

            localizedNames = new string[mFinishingInstructions.Count];
            localizedValues = new string[mFinishingInstructions.Count];

            int i = 0;
            foreach (DictionaryEntry element in mFinishingInstructions)
            {
                localizedNames[i] = (string)element.Key;
                localizedValues[i] = (string)element.Value;
                i++;
            }
        }

        /// <summary>
        /// Like the other simple properties below, the setter only stores the value and sets Dirty,
        /// with no validation.
        /// </summary>
        public string OrderLineID
        {
            get
            {
                return mOrderLineID;
            }
            set
            {
                Dirty = true;
                mOrderLineID = value;
            }
        }

        public string ExternalProductName
        {
            get
            {
                return mExternalProductName;
            }
            set
            {
                Dirty = true;
                mExternalProductName = value;
            }
        }

        public bool OmitFromInvoice
        {
            get
            {
                return mOmitFromInvoice;
            }
            set
            {
                Dirty = true;
                mOmitFromInvoice = value;
            }
        }
        #endregion
    }
}
