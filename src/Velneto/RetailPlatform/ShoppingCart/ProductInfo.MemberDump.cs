/*
 * Writes a product's state out as indented text, and builds the image transforms that compose a
 * product for rendering. DumpMembers walks the product's own fields, its definition and each owned
 * collection. It writes "name = value" lines through the three Append helpers and hands nested
 * collections to their GetSummary with the current indent width. The setup methods take the
 * product's template transform and attach input chains from GetInputChain: SetupHoleFiller and
 * SetupCtsCompose fill a hole filler or a CTS composer, and SetupProductWrap wraps either the
 * template or input 0 in a product wrap transform. Transforms are reference counted, so each chain
 * obtained locally is released in a finally block once it has been handed on.
 * GetWrapAmountForWrappedProduct looks up a wrap amount in business-object property tables, trying
 * the product row first and the destination row as a fallback.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.BusinessObjects;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Velneto.RetailPlatform.CommonDefs;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Data;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using NEW_BUSINESS = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public partial class ProductInfo : IProductInfo24, IProductInfo23, IProductInfo22, IProductInfo21, IProductInfo20, IProductInfo19, IProductInfo18, IProductInfo17,
        IProductInfo16, IProductInfo15, IProductInfo14, IProductInfo13, IProductInfo12, IProductInfo11, IProductInfo10, IProductInfo9, IProductInfo8, IProductInfo7,
        IProductInfo6, IProductInfo5, IProductInfo4, IProductInfo3, IProductInfo2, IProductInfo,
        IHaveMetadataOnImageItems, IGetChains, ILoadFromBusinessObject, ISummarize, IEditImage, IEditImage3, IConvertProduct,
        IConvertToROXObject, IConvertToROXOrderedItem, ILoadFromROXObject<ROX.Product>, IImageDataSupplier, ISupportBorderEdit,
        IPersistentObject, IPersistentObject3, IResource, IRenderable, IRenderableNeedsABoost,
        IShoppingCartItemInternal, IShoppingCartItem2, IShoppingCartItem, IConvertObject, IPrepareForConversion, INet2RetailShoppingCartItem
    {
        /// <summary>
        /// Appends one line per member at the given indent, and opens a brace block four spaces
        /// deeper for each list or dictionary. A null member prints as "name = null" rather than
        /// being skipped, so the dump lists every member whether set or not.
        /// </summary>
        public virtual void DumpMembers(StringBuilder sb, string indent)
        {
            // Scratch indents reused by each nested block below: newIndent is one level (four
            // spaces) deeper than indent, and cachedIndent is two levels deeper.
            string newIndent;
            string cachedIndent;

            // Product-level properties
            AppendString(sb, indent, "ProductNameTag", mProductNameTag);
            // String members go through AppendString, which quotes them, while numbers, flags and
            // enums go through AppendSimple and print unquoted via ToString.
            AppendString(sb, indent, "ProductDestinationTag", mProductDestinationTag);
            AppendSimple(sb, indent, "NumberOfCopies", mNumberOfCopies);
            AppendSimple(sb, indent, "ProductInfo #", mUniqueId);

            // Product definition
            if (Definition == null)
            {
                // Without a definition none of the definition values, bundle links or hole details
                // can be printed, so this single line stands in for all of them.
                sb.Append(indent);
                sb.Append("ProdDef = null\n");
            }
            else
            {
                // Definition values print in a fixed order; the bundle group and bundle link
                // fields are printed inside this branch too, so they are absent from the dump when
                // Definition is null.
                AppendSimple(sb, indent, "ProductFamily", Definition.ProductFamily);
                AppendSimple(sb, indent, "IsServicePrint", Definition.IsServicePrint);
                AppendSimple(sb, indent, "InputCount", Definition.InputCount);
                AppendSimple(sb, indent, "ImageHoleCount", Definition.ImageHoleCount);
                AppendSimple(sb, indent, "TextHoleCount", Definition.TextHoleCount);
                AppendString(sb, indent, "CtsFileName", Definition.CtsFileName);
                AppendString(sb, indent, "DefaultDestination", Definition.DefaultDestination);
                AppendSimple(sb, indent, "PageWidth", Definition.PageWidth);
                AppendSimple(sb, indent, "PageHeight", Definition.PageHeight);
                AppendSimple(sb, indent, "MainHoleWidth", Definition.MainHoleWidth);
                AppendSimple(sb, indent, "MainHoleHeight", Definition.MainHoleHeight);
                AppendSimple(sb, indent, "HoleDimensionsReversed", Definition.HoleDimensionsReversed);
                AppendSimple(sb, indent, "ProductRotateAllowed", Definition.ProductRotateAllowed);
                AppendSimple(sb, indent, "AllowDuplicateInputs", Definition.AllowDuplicateInputs);
                AppendSimple(sb, indent, "IsABundle", Definition.IsABundle);
                AppendSimple(sb, indent, "BundleGroupId", mBundleGroupId);
                // Only the ProductTag read through p is printed for the linked product, not a full
                // dump of it, so the output does not recurse into the owning bundle or the primary
                // product.
                AppendSimple(sb, indent, "BundleIBelongTo", mBundleIBelongTo == null ? null : mBundleIBelongTo.p.ProductTag);
                AppendSimple(sb, indent, "PrimaryProductInfo", mPrimaryProductInfo == null ? null : mPrimaryProductInfo.p.ProductTag);

                // An empty bundle list prints the same "= null" line as a missing one, so the dump
                // does not tell the two cases apart.
                if (mBundleProductInfos == null || mBundleProductInfos.Count == 0)
                {
                    sb.Append(indent);
                    sb.Append("Products I Bundle = null\n");
                }
                else
                {
                    sb.Append(indent);
                    sb.Append("Products I Bundle = \n");
                    sb.Append(indent);
                    sb.Append("{\n");
                    newIndent = indent + "    ";

                    for (int i = 0; i < mBundleProductInfos.Count; i++)
                    {
                        // Entries that are not ProductInfo instances become null through the as
                        // cast and print as null.
                        ProductInfo bundlePart = mBundleProductInfos[i] as ProductInfo;

                        if (bundlePart == null)
                        {
                            sb.Append(newIndent);
                            sb.Append("null\n");
                        }
                        else
                        {
                            sb.Append(newIndent);
                            sb.Append("Bundle Part : " + bundlePart.ToString() + "\n");
                        }

                        // A blank line separates consecutive bundle parts, but none follows the
                        // last part before the closing brace.
                        if (i < mBundleProductInfos.Count - 1)
                        {
                            sb.Append("\n");
                        }
                    }

                    sb.Append(indent);
                    sb.Append("}\n");
                }

                // Image hole info, if any
                if (Definition.IsServicePrint ||
                    (Definition.CtsFileName != null && Definition.CtsFileName.Length > 0 && Definition.ImageHoleCount > 0))
                {
                    // The hole section prints for every service print, or for a product with a
                    // non-empty CTS file name and at least one image hole; a service print with
                    // ImageHoleCount 0 prints only an empty brace pair.
                    newIndent = indent + "    ";
                    cachedIndent = newIndent + "    ";
                    sb.Append(indent);
                    sb.Append("Image Hole Information:\n");
                    sb.Append(indent);
                    // The opening brace is left without a newline. Each hole block starts with its
                    // own "\n" and ends with an unterminated "}", so the line breaks fall between
                    // blocks, and the "\n" after the loop ends the last one.
                    sb.Append("{");

                    for (int i = 0; i < Definition.ImageHoleCount; i++)
                    {
                        sb.Append("\n");
                        sb.Append(newIndent);
                        sb.Append("image hole " + i.ToString() + "\n");
                        sb.Append(newIndent);
                        sb.Append("{\n");
                        // Each geometry value is read from the definition by hole index i, which
                        // runs from 0 to ImageHoleCount - 1.
                        double xlocation = this.Definition.GetImageHoleXLocation(i);
                        AppendSimple(sb, cachedIndent, "XLocation", xlocation);
                        double ylocation = this.Definition.GetImageHoleYLocation(i);
                        AppendSimple(sb, cachedIndent, "YLocation", ylocation);
                        double compwidth = this.Definition.GetImageHoleCompositionWidth(i);                        
                        AppendSimple(sb, cachedIndent, "CompositionWidth", compwidth);
                        double compheight = this.Definition.GetImageHoleCompositionHeight(i);
                        AppendSimple(sb, cachedIndent, "CompositionHeight", compheight);                                                
                        double rotation = this.Definition.GetImageHoleRotation(i);
                        AppendSimple(sb, cachedIndent, "Rotation", rotation);
                        string newsize = this.Definition.GetImageHoleNewSize(i);
                        AppendString(sb, cachedIndent, "NewSize", newsize);
                        sb.Append(newIndent);
                        sb.Append("}");
                    }

                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("}\n");
                }
            }

            // Other product properties
            AppendSimple(sb, indent, "PriceOverride", mPriceOverride);
            AppendString(sb, indent, "CreativeIdentifierOverride", mCreativeIdentifierOverride);
            AppendSimple(sb, indent, "KeepImageRightSideUp", mKeepImageRightSideUp);
            AppendSimple(sb, indent, "type", mProductType);
            AppendString(sb, indent, "name", mName);
            AppendString(sb, indent, "upc", mUPC);
            AppendSimple(sb, indent, "unitprice", mUnitPrice);
            AppendSimple(sb, indent, "totalprice", mTotalPrice);
            AppendString(sb, indent, "orderlineid", mOrderLineID);
            AppendString(sb, indent, "externalproductname", mExternalProductName);
            // OmitFromInvoice prints as a quoted "True" or "False" through AppendString, unlike
            // the other flags, which AppendSimple prints unquoted.
            AppendString(sb, indent, "omitfrominvoice", OmitFromInvoice ? "True" : "False");

            // charges
            if (mCharges == null)
            {
                sb.Append(indent);
                sb.Append("Charge Collection = null\n");
            }
            else
            {
                // Collection summaries receive only the indent width (its character count), not
                // the indent string itself.
                sb.Append(mCharges.GetSummary(indent.Length));
            }

            if (mCalendarMonths == null)
            {
                sb.Append(indent);
                // The null line is labelled with the collection type's static
                // NameOfComplexCollectionStr rather than with a literal.
                sb.Append(CalendarMonthCollection.NameOfComplexCollectionStr + " = null\n");
            }
            else
            {
                sb.Append(mCalendarMonths.GetSummary(indent.Length));
            }

            if (mQRCodes == null)
            {
                sb.Append(indent);
                sb.Append(QRCodeCollection.NameOfComplexCollectionStr + " = null\n");
            }
            else
            {
                sb.Append(mQRCodes.GetSummary(indent.Length));
            }

            if (mEIAOrderLineProdAttributes == null)
            {
                sb.Append(indent);
                sb.Append(EIAOrderLineProdAttributeCollection.NameOfComplexCollectionStr + " = null\n");
            }
            else
            {
                sb.Append(mEIAOrderLineProdAttributes.GetSummary(indent.Length));
            }

            if (mCreativeContent == null)
            {
                sb.Append(indent);
                // Creative content uses a literal label for its null line, unlike the three
                // collections above.
                sb.Append("Creative Content Collection = null\n");
            }
            else
            {
                sb.Append(mCreativeContent.GetSummary(indent.Length));
            }

            // Business objects print as a name and id pair through AppendBusObj rather than as
            // full dumps; LastErr prints through its ToString.
            AppendBusObj(sb, indent, "LastOrder", mLastOrder);
            AppendBusObj(sb, indent, "LastBO", mLastBO);
            AppendSimple(sb, indent, "LastErr", mLastErr);

            // lastinputerrs
            if (mLastInputErrs == null)
            {
                sb.Append(indent);
                sb.Append("LastInputErrs = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("LastInputErrs = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                // Errors print one per line and are separated by commas; the last one ends with a
                // bare newline, so with two errors the block reads "E1," then "E2".
                for (int i = 0; i < mLastInputErrs.Length; i++)
                {
                    sb.Append(newIndent);
                    sb.Append(mLastInputErrs[i].ToString());
                    if (i == mLastInputErrs.Length - 1)
                    {
                        sb.Append("\n");
                    }
                    else
                    {
                        sb.Append(",\n");
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // attributes
            if (mAttributes == null)
            {
                sb.Append(indent);
                sb.Append("Attributes = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("Attributes = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                // Keys are cast to string for the Append helpers, so this dictionary must hold
                // string keys; string values are quoted, and any other non-null value prints
                // through its ToString.
                foreach (DictionaryEntry de in mAttributes)
                {
                    if (de.Value == null)
                    {
                        sb.Append(newIndent);
                        sb.Append(de.Key);
                        sb.Append(" = null\n");
                    }
                    else if (de.Value is string)
                    {
                        AppendString(sb, newIndent, (string)de.Key, (string)de.Value);
                    }
                    else
                    {
                        AppendSimple(sb, newIndent, (string)de.Key, de.Value);
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // finishinginstructions
            if (mFinishingInstructions == null)
            {
                sb.Append(indent);
                sb.Append("FinishingInstructions = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("FinishingInstructions = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                // Same layout and same string-key rule as Attributes above.
                foreach (DictionaryEntry de in mFinishingInstructions)
                {
                    if (de.Value == null)
                    {
                        sb.Append(newIndent);
                        sb.Append(de.Key);
                        sb.Append(" = null\n");
                    }
                    else if (de.Value is string)
                    {
                        AppendString(sb, newIndent, (string)de.Key, (string)de.Value);
                    }
                    else
                    {
                        AppendSimple(sb, newIndent, (string)de.Key, de.Value);
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // product modifiers
            if (mModifiers != null)
            {
                sb.Append(mModifiers.GetSummary(indent.Length));
            }
            else
            {
                // A missing modifier collection goes through AppendString with a null value, which
                // gives the same "ModifierCollection = null" shape as the other members.
                AppendString(sb, indent, "ModifierCollection", null);
            }

            // text holes
            if (mTextHoleValues == null)
            {
                sb.Append(indent);
                sb.Append("TextHoleValues = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("TextHoleValues = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                foreach (DictionaryEntry de in mTextHoleValues)
                {
                    if (de.Value == null)
                    {
                        sb.Append(newIndent);
                        sb.Append(de.Key);
                        sb.Append(" = null\n");
                    }
                    else if (de.Value is string)
                    {
                        AppendString(sb, newIndent, (string)de.Key, (string)de.Value);
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // backprint lines
            if (mBackPrintLines == null)
            {
                sb.Append(indent);
                sb.Append("mBackPrintLines = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("mBackPrintLines = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                // Backprint lines are appended raw without quotes, so an empty string shows as an
                // indented blank line while a null entry shows the word null.
                foreach (string line in mBackPrintLines)
                {
                    if (line == null)
                    {
                        sb.Append(newIndent);
                        sb.Append("null\n");
                    }
                    else
                    {
                        sb.Append(newIndent);
                        sb.Append(line);
                        sb.Append("\n");
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // Edit information
            AppendString(sb, indent, "CurrentEdits", mCurrentEdits);
            AppendSimple(sb, indent, "SourceResForEdit", mSourceRes);
            AppendString(sb, indent, "EditExclusions", mEditExclusions);
            AppendString(sb, indent, "CachePointLabel", mCachePointLabel);

            // transformchain
            if (mTransformChain != null)
            {
                // Transform chains and lists are only reported as present or null; their contents
                // are not walked.
                sb.Append(indent);
                sb.Append("TransformChain = {...}\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("TransformChain = null\n");
            }

            // transformlist
            if (mXformList != null)
            {
                sb.Append(indent);
                sb.Append("TransformList = {...}\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("TransformList = null\n");
            }

            // helpers
            if (mHelpers == null)
            {
                sb.Append(indent);
                sb.Append("Post-Product Edit Helpers = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("Post-Product Edit Helpers =\n");
                sb.Append(indent);
                sb.Append("{\n");
                // Each helper gets a HelperName line followed by either its own summary four
                // columns deeper or a one-line note. Two newlines follow every helper, which
                // leaves a blank line between entries.
                foreach (DictionaryEntry de in mHelpers)
                {
                    sb.Append(indent);
                    sb.Append("    HelperName = ");
                    sb.Append(de.Key.ToString());
                    sb.Append("\n");
                    IImageEditHelper curHelper = de.Value as IImageEditHelper;
                    if (curHelper != null)
                    {
                        sb.Append(curHelper.GetSummary(indent.Length + 4));
                    }
                    else
                    {
                        if (de.Value == null)
                        {
                            sb.Append(indent);
                            sb.Append("    ");
                            sb.Append("null");
                        }
                        else
                        {
                            sb.Append(indent);
                            sb.Append("    ");
                            sb.Append("helper does not implement IImageEditHelper");
                        }
                    }
                    sb.Append("\n");
                    sb.Append("\n");
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

            // inputs
            if (mInputs == null)
            {
                sb.Append(indent);
                sb.Append("Inputs = null\n");
            }
            else
            {
                sb.Append(indent);
                sb.Append("Inputs = \n");
                sb.Append(indent);
                sb.Append("{\n");
                newIndent = indent + "    ";
                cachedIndent = newIndent + "    ";
                ProductInput pi;
                // For each input slot, an entry that is null or not a ProductInput prints as a
                // placeholder with flags 0. Otherwise the input object is summarized only if it
                // implements ISummarize, and Flags is cast to ProductInputFlags so that the enum's
                // names print instead of a number.
                for (int i = 0; i < mInputs.Count; i++)
                {
                    pi = mInputs[i] as ProductInput;
                    sb.Append(newIndent);
                    sb.Append("ProductInput[" + i.ToString() + "]:\n");
                    sb.Append(newIndent);
                    sb.Append("{\n");
                    if (pi == null)
                    {
                        sb.Append(cachedIndent);
                        sb.Append("ProductInput = null\n");
                        sb.Append(cachedIndent);
                        sb.Append("ProductInputFlags = 0\n");
                    }
                    else
                    {
                        if (pi.InputObj is ISummarize)
                        {
                            sb.Append(cachedIndent);
                            sb.Append("ProductInput =\n");
                            sb.Append(cachedIndent);
                            sb.Append("{\n");
                            // The summary is indented four columns past cachedIndent, which is
                            // indent.Length + 12 in all.
                            sb.Append(((ISummarize)(pi.InputObj)).GetSummary(cachedIndent.Length + 4));
                            sb.Append("\n");
                            sb.Append(cachedIndent);
                            sb.Append("}\n");
                            sb.Append(cachedIndent);
                            sb.Append("ProductInputFlags = ");
                            sb.Append(((ProductInputFlags)pi.Flags).ToString());
                            sb.Append("\n");
                        }
                        else
                        {
                            sb.Append(cachedIndent);
                            sb.Append("ProductInput = {...}\n");
                            sb.Append(cachedIndent);
                            sb.Append("ProductInputFlags = ");
                            sb.Append(((ProductInputFlags)pi.Flags).ToString());
                            sb.Append("\n");
                        }
                    }
                    sb.Append(newIndent);
                    sb.Append("}\n");
                    if (i < mInputs.Count - 1)
                    {
                        sb.Append("\n");
                    }
                }
                sb.Append(indent);
                sb.Append("}\n");
            }

        }

        /// <summary>
        /// Wraps the value in double quotes, so an empty string shows as name = "" while null shows
        /// as name = null without quotes; quotes or newlines inside val are appended unchanged.
        /// </summary>
        protected void AppendString(StringBuilder sb, string indent, string name, string val)
        {
            sb.Append(indent);
            sb.Append(name);
            if (val != null)
            {
                sb.Append(" = \"");
                sb.Append(val);
                sb.Append("\"\n");
            }
            else
            {
                sb.Append(" = null\n");
            }
        }

        /// <summary>
        /// Writes name = value using the value's ToString with no quoting, which suits numbers,
        /// bools and enums; for example NumberOfCopies = 2.
        /// </summary>
        protected void AppendSimple(StringBuilder sb, string indent, string name, object val)
        {
            sb.Append(indent);
            sb.Append(name);
            sb.Append(" = ");
            sb.Append(val == null ? "null" : val.ToString());
            sb.Append("\n");
        }

        /// <summary>
        /// Prints a business object as its Name and Id only; an object named Order with id 5 prints
        /// as LastOrder = {name=Order,id=5}.
        /// </summary>
        protected void AppendBusObj(StringBuilder sb, string indent, string name, IBusinessObj obj)
        {
            sb.Append(indent);
            sb.Append(name);
            if (obj != null)
            {
                sb.Append(" = {name=");
                sb.Append(obj.Name);
                sb.Append(",id=");
                sb.Append(obj.Id.ToString());
                sb.Append("}\n");
            }
            else
            {
                sb.Append(" = null\n");
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside the single-quoted literals of a
        /// row filter; for example it's becomes it''s. Null passes through as null, which
        /// string.Format renders as empty text.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Resolves the wrap amount for a product at a destination. A ProductProperty row matching
        /// the product, destination and WrapAmountName wins, and the destination-wide
        /// ProductDestinationProperty is consulted only when no such row exists. The value found
        /// must parse as a double, and each failure path goes through LogAndThrow.
        /// </summary>
        private static double GetWrapAmountForWrappedProduct(string productTag, string destinationTag)
        {
            if (null == productTag)
            {
                LogAndThrow("ProductInfo.GetWrapAmountForWrappedProduct cannot look up value, because productTag is null or empty");
            }
            if (String.IsNullOrEmpty(destinationTag))
            {
                LogAndThrow("ProductInfo.GetWrapAmountForWrappedProduct cannot look up value, because destinationTag is null or empty");
            }

            Object valueObj = null;

            // First we look for a ProductProperty with the given value
            IRowCollectionBase productPropertyCol = (IRowCollectionBase)BOFactory.GetBO("ProductPropertyCollection");
            IRow[] rows;
            // GetRows receives the filter as text, so both tags are escaped before they are
            // formatted into the quoted literals.
            rows = productPropertyCol.GetRows(true, string.Format("[ProductIdentifier] = '{0}' AND [Destination] = '{1}' AND [PropertyName] = '{2}'",
                EscapeFilterValue(productTag), EscapeFilterValue(destinationTag), WrapAmountName));
            if (null != rows && rows.Count() != 0)
            {
                // If we find exactly one row, we use the value from it
                if (rows.Count() == 1)
                {
                    valueObj = rows[0]["propertyvalue"];
                }
                else
                {
                    LogAndThrow("ProductInfo.GetWrapAmountForWrappedProduct found more than one ProductProperty with property name \"{0}\" for destination \"{1}\"",
                        WrapAmountName, destinationTag);
                }
            }
            else
            {
                // If we do not find a ProductProperty, we look for a ProductDestinationProperty with the given property
                IRowCollectionBase perDestPropCollection = (IRowCollectionBase)BOFactory.GetBO("ProductDestinationPropertyCollection");
                rows = perDestPropCollection.GetRows(true, string.Format("destination = '{0}' AND propertyname = '{1}'",
                    EscapeFilterValue(destinationTag), WrapAmountName));
                // With no row in either table there is no value to parse, so this case is an
                // error.
                if (null == rows || rows.Length == 0)
                {
                    LogAndThrow("ProductInfo.GetWrapAmountForWrappedProduct did not find ProductDestinationProperty with property name \"{0}\" for destination \"{1}\"",
                        WrapAmountName, destinationTag);
                }
                else
                {
                    // Only the first destination row is read, even when several match.
                    valueObj = rows[0]["propertyvalue"];
                }
            }

            // We have found a candidate for the value, so now we test that it can validly convert to a double
            try
            {
                // For a value that is not a string, "as string" yields null and Double.Parse
                // throws, which lands in the catch like any malformed text. Parsing uses the
                // current culture, so "0.75" gives 0.75 where the period is the decimal separator.
                return Double.Parse(valueObj as string);
            }
            catch (Exception e)
            {
                LogAndThrow("ProductInfo.GetWrapAmountForWrappedProduct failed to parse property value for ProductProperty or ProductDestinationProperty with property name \"{0}\" for destination \"{1}\": {2}",
                     WrapAmountName, destinationTag, e.Message);
            }

            // we should never reach here, but the smart compiler complains if we don't have a return here.
            return -1.0;
        }

        /// <summary>
        /// Read once from configuration (section DefaultCrop, default false) and cached in static
        /// fields shared by all products, so a later configuration change is not seen within the
        /// same process.
        /// </summary>
        protected static bool DefaultCropForMultiUpUsesLargestHole
        {
            get
            {
                if (!msGotMultiUpCropRule)
                {
                    msDefaultCropForMultiUpUsesLargestHole = Config.Cfg.GetBool("DefaultCrop", "DefaultCropForMultiUpUsesLargestHole", false);
                    msGotMultiUpCropRule = true;
                }
                return msDefaultCropForMultiUpUsesLargestHole;
            }
        }

        /// <summary>
        /// Removes the product during cleanup without ever throwing: a failure from RemoveProduct
        /// is logged instead of rethrown. Both caller references are set to null either way, so the
        /// removed objects are not used afterwards.
        /// </summary>
        private void RemoveProductBO(NEW_BUSINESS.Inserters.IInsertProduct inserter, ref IBusinessObj order, ref IBusinessObj product)
        {
            try
            {
                inserter.RemoveProduct(order, product);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught when calling ProductInserter.RemoveProduct while cleaning up after an error in ProductInfo.AddObjectToOrder: {0}",
                    e.ToString());
            }
            order = null;
            product = null;
     }

        /// <summary>
        /// Feeds input 0 into a HoleFillerTransform template and reports that input's size. It
        /// returns false, with both sizes left at 0, when the template is of another type or input
        /// 0 yields no chain. On success the hole filler also gets the product identifier, a crop
        /// mode that is the inverse of WillPrintFullImage(0), and the static background color.
        /// </summary>
        private bool SetupHoleFiller(ITransform prodTemplate, ImageSize sourceRes, string editExclusions,
            out double firstInputWidth, out double firstInputHeight)
        {
            // The out values are zeroed first so that every false return still hands back defined
            // sizes.
            firstInputWidth = 0;
            firstInputHeight = 0;

            HoleFillerTransform hft = prodTemplate as HoleFillerTransform;
            if (hft == null)
            {
                Log.LogErr("ProductInfo.SetupHoleFiller passed an ITransform that is not a HoleFillerTransform for product: \"{0}\"", mProductNameTag);
                return false;
            }

            ITransform xf = null;
            try
            {
                // Determine the size of the first input.
                xf = GetInputChain(0, sourceRes, editExclusions, false);
                if (xf == null)
                {
                    return false; // input 0 was null; error already logged by GetInputChain
                }
                hft.SetSource(xf);
                GetImageWidthAndHeight(xf, out firstInputWidth, out firstInputHeight);
                // these assignments won't apply the holefiller xform anymore, so it isn't too late to set these here
                hft.InputImageHeight = firstInputHeight;
                hft.InputImageWidth = firstInputWidth;
            }
            finally
            {
                // The local reference to the input chain is released whether or not an exception
                // occurred; the chain was passed to hft.SetSource before this point.
                if (xf != null)
                {
                    xf.Release();
                    xf = null;
                }
            }

            hft.ProductIdentifier = mProductNameTag;
            hft.CropToFill = !WillPrintFullImage(0);
            hft.SetBackgroundColor(msBackgroundColor0, msBackgroundColor1, msBackgroundColor2);

            return true;
        }

        /// <summary>
        /// Puts a product wrap transform in front of the current template, or in front of input 0
        /// when there is no template, and returns the wrap through prodTemplate. The frame is the
        /// page size, swapped when the wrapped image's orientation differs from the page; wrap
        /// amount and style come from the product, and the preview highlight comes from
        /// configuration. firstInputWidth and firstInputHeight are updated only when input 0 is
        /// fetched here; with a template they keep the caller's values.
        /// </summary>
        private bool SetupProductWrap(ref ITransform prodTemplate, ImageSize sourceRes, string editExclusions,
           ref double firstInputWidth, ref double firstInputHeight)
        {
            ITransform productInput = null;
            ITransform productWrap = null;
            try
            {
                double pageWidth = Definition.PageWidth;
                double pageHeight = Definition.PageHeight;
                bool transposeFrameDimensions = false;

                if (prodTemplate != null)
                {
                    productInput = prodTemplate;
                    // AddRef balances the Release of productInput in the finally block, so the
                    // caller's own reference to prodTemplate stays valid until it is released
                    // explicitly below.
                    productInput.AddRef();
                    double inputImageWidth;
                    double inputImageHeight;
                    GetImageWidthAndHeight(productInput, out inputImageWidth, out inputImageHeight);
                    // In this branch orientation is judged on the template's own output size
                    // rather than on input 0.
                    transposeFrameDimensions = IsDifferentOrientation(pageWidth, pageHeight, inputImageWidth, inputImageHeight);
                }
                else
                {
                    productInput = GetInputChain(0, sourceRes, editExclusions, false);
                    if (productInput == null)
                    {
                        return false; // input 0 was null; error already logged by GetInputChain
                    }
                    GetImageWidthAndHeight(productInput, out firstInputWidth, out firstInputHeight);
                    transposeFrameDimensions = IsDifferentOrientation(pageWidth, pageHeight, firstInputWidth, firstInputHeight);
                }

                // when the input's orientation differs from the page, transpose the width & height
                if (transposeFrameDimensions)
                {
                    // Example: an 8 x 10 page with an input that IsDifferentOrientation reports as
                    // the other orientation gets a 10 x 8 wrap frame.
                    double tmp = pageWidth;
                    pageWidth = pageHeight;
                    pageHeight = tmp;
                }

                // build the product wrap transform
                productWrap = TransformPool.CheckOut("PI_ProductWrap");
                IMXPRODUCTWRAPCTRLLib.IImxProductWrap _productWrap = (IMXPRODUCTWRAPCTRLLib.IImxProductWrap)productWrap.Xform;

                // Frame sizes are set in inches, so the definition's page width and height are
                // passed through as inch values.
                _productWrap.UnitOfMeasure = IMXPRODUCTWRAPCTRLLib.ImxSpatialUnit.IMX_INCHES;
                _productWrap.FrameWidth = pageWidth;
                _productWrap.FrameHeight = pageHeight;
                _productWrap.WrapAmount = WrapAmount;
                switch (WrapStyle)
                {
                    case WrapStyles.WrapNormally:
                        _productWrap.WrapStyle = IMXPRODUCTWRAPCTRLLib.ImxProductWrapStyle.IMX_INITIAL_WRAP_WRAPS_NORMALLY;
                        break;
                    case WrapStyles.WrapAsIfPageSizeIsReversed:
                        _productWrap.WrapStyle = IMXPRODUCTWRAPCTRLLib.ImxProductWrapStyle.IMX_INITIAL_WRAP_WRAPS_AS_IF_PAGE_SIZE_IS_REVERSED;
                        break;
                    default:
                        // Any other WrapStyle falls back to the enum's default (zero) value.
                        _productWrap.WrapStyle = default(IMXPRODUCTWRAPCTRLLib.ImxProductWrapStyle);
                        break;
                }

                // read and set the wrapped-product preview highlighting colors and opacity from the configuration
                _productWrap.HighlightWrapArea = Config.Cfg.GetBool(
                                                                    @"ProductInfo\WrappedProductPreview",
                                                                    "ShowHighlight", true);
                // Each highlight color channel is read as an int, defaults to 0 and is cast to
                // uint; the opacity that follows defaults to 0.50.
                _productWrap.WrapHighlightColorCode1 = (uint)Config.Cfg.GetInt(
                                                                    @"ProductInfo\WrappedProductPreview",
                                                                    "HighlightColorRed", 0);
                _productWrap.WrapHighlightColorCode2 = (uint)Config.Cfg.GetInt(
                                                                    @"ProductInfo\WrappedProductPreview",
                                                                    "HighlightColorGrn", 0);
                _productWrap.WrapHighlightColorCode3 = (uint)Config.Cfg.GetInt(
                                                                    @"ProductInfo\WrappedProductPreview",
                                                                    "HighlightColorBlu", 0);
                _productWrap.WrapHighlightOpacity = Config.Cfg.GetDouble(
                                                                    @"ProductInfo\WrappedProductPreview",
                                                                    "HighlightOpacity", 0.50);

                // plug the input chain in and pass back the wrap transform
                productWrap.SetSource(productInput);
                // The caller's template reference is released and replaced by the wrap. AddRef
                // gives the caller its own reference, because the finally block releases the one
                // obtained from CheckOut.
                if (prodTemplate != null)
                {
                    prodTemplate.Release();
                }
                prodTemplate = productWrap;
                prodTemplate.AddRef();
            }
            finally
            {
                if (productInput != null)
                {
                    productInput.Release();
                    productInput = null;
                }
                if (productWrap != null)
                {
                    productWrap.Release();
                    productWrap = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Configures a ProductCtsTransform template: it chooses the CTS file, sets every text
        /// hole, binds one input chain per usable image hole, and then adds calendar and QR code
        /// data. It returns false when the template is of another type or when any input chain
        /// cannot be built; inputs bound before such a failure stay bound. The width and height out
        /// values give the size of input 0, or stay 0 if the loop never reaches it.
        /// </summary>
        private bool SetupCtsCompose(ITransform prodTemplate, string ctsfile, ImageSize sourceRes, string editExclusions,
            out double firstInputWidth, out double firstInputHeight)
        {
            firstInputWidth = 0;
            firstInputHeight = 0;

            ProductCtsTransform pcx = prodTemplate as ProductCtsTransform;
            if (pcx == null)
            {
                Log.LogErr("ProductInfo.SetupCtsCompose passed an ITransform that is not a ProductCtsTransform for product: \"{0}\"", mProductNameTag);
                return false;
            }

            // use an alternate CTS file for this product if one is specified
            string ctsfilename = ctsfile;
            // A non-empty string SpecFileName attribute replaces the passed file and is qualified
            // through Config.PathAccessor; any other attribute value is ignored.
            object spec = GetAttribute("SpecFileName");
            if (spec != null && spec is string && ((string)spec).Length > 0)
            {
                ctsfilename = Config.PathAccessor.Qualify((string)spec);
            }
            pcx.CtsFile = ctsfilename;

            // set text for each text-hole
            if (mTextHoleValues != null)
            {
                foreach (DictionaryEntry de in mTextHoleValues)
                {
                    // Each text hole is set on its own, so one bad key or value, including one
                    // that fails its string cast, only logs a warning and the remaining holes are
                    // still set.
                    try
                    {
                        pcx.SetInputText((string)de.Key, (string)de.Value);
                    }
                    catch (Exception e)
                    {
                        Log.LogWarn("Exception caught when setting text hole named \"{0}\" to value \"{1}\" for product \"{2}\": {3}",
                            de.Key, de.Value, mProductNameTag, e.ToString());
                    }
                }
            }

            ITransform xform = null;
            try
            {
                // Set up inputs
                int count = pcx.ImageInputs;

                // Limit the count to the larger of Definition.InputCount and the number of inputs
                int inputsToSet = Math.Max(Definition.InputCount, mInputs.Count);
                if (count > inputsToSet)
                {
                    count = inputsToSet;
                }

                // Limit the count to the number of image holes
                if (count > Definition.ImageHoleCount)
                {
                    count = Definition.ImageHoleCount;
                }

                // Since each input xform can be a chain of transforms that references multiple sources,
                // we create a new xform instance for every input so the graph of transforms doesn't get
                // too weird, and there are no cycles.
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // Specification of duplicate inputs relies on each input's InputObj being
                        // the first time it's provided to this product. If there are any prior ProductInputs
                        // with the same InputObj then we'll use the first such with the Managed GetInputImage().

                        // This has to be managed at this level 'cuz it requires special
                        // knowledge about the relationship between ProductInputs and their
                        // underlying managed Transform chain in a InputXChain.

                        // Note: This is a (slowish) hand-built search.
                        int duplicatesOf = -1;
                        if (Definition.AllowDuplicateInputs)  // optimization
                        {
                            if (i < mInputs.Count)
                            {
                                // Example: with inputs A, B, A, the search for i = 2 stops at j =
                                // 0, so slot 2 reuses pcx.GetInputImage(0). Slots at or past
                                // mInputs.Count are never treated as duplicates.
                                for (int j = 0; j < i && duplicatesOf < 0; j++)
                                {
                                    ProductInput pi_i = mInputs[i] as ProductInput;
                                    ProductInput pi_j = mInputs[j] as ProductInput;

                                    // ignore any nulls - may have been added to make placeholders
                                    if (pi_i != null && pi_j != null &&
                                         ReferenceEquals(pi_i.InputObj, pi_j.InputObj))
                                    {
                                        duplicatesOf = j;
                                    }
                                }
                            }
                        }

                        // some inputs are optional.. check for null before setting (or add a constant
                        // op default image if client VM is not attached)
                        // NOTICE: this may return a "pathetic" 0,0,0,0 image if the input image can
                        // not be obtained.  This often happens in Lab One-Offs... we need to be resiliant.
                        if (duplicatesOf >= 0)
                        {
                            xform = pcx.GetInputImage(duplicatesOf);
                        }
                        else
                        {
                            // A slot that is not a duplicate gets a fresh chain, and the
                            // definition decides whether a missing input becomes a transparent
                            // constant op.
                            xform = GetInputChain(i, sourceRes, editExclusions, Definition.UseTransparentConstantOpWhenInputIsNull);
                        }
                        if (xform == null)
                        {
                            // Returning here leaves slots 0 to i-1 already set on pcx, while the
                            // calendar and QR code data stay unset.
                            return false; // error already logged by GetInputChain
                        }
                        if (i == 0)
                        {
                            // Only slot 0 reports its size back to the caller.
                            GetImageWidthAndHeight(xform, out firstInputWidth, out firstInputHeight);
                        }
                        bool renderToMax = WillPrintFullImage(i);
                        pcx.SetInputImage(i, xform, renderToMax);
                    }
                    finally
                    {
                        if (xform != null)
                        {
                            xform.Release();
                            // Setting xform to null after release keeps the outer finally from
                            // releasing the same chain a second time.
                            xform = null;
                        }
                    }
                }

                // Calendar and QR code data are applied only after every slot is bound, so a
                // failed slot skips them.
                SetUpCtsComposeCalendarInfo(pcx);
                SetUpCtsComposeQRCodeInfo(pcx);

            }
            finally
            {
                if (xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing when the product has no calendar months; otherwise it passes the composer's
        /// underlying Xform, not the ProductCtsTransform wrapper, to the collection.
        /// </summary>
        private void SetUpCtsComposeCalendarInfo(ProductCtsTransform ctsXform)
        {
            if (mCalendarMonths != null)
            {
                mCalendarMonths.PopulateProductCtsCalendarInfo(ctsXform.Xform);
            }
        }

        /// <summary>
        /// Unlike the calendar helper, the QR code collection receives the ProductCtsTransform
        /// wrapper itself; nothing happens when the product has no QR codes.
        /// </summary>
        private void SetUpCtsComposeQRCodeInfo(ProductCtsTransform ctsXform)
        {
            if (mQRCodes != null)
            {
                mQRCodes.PopulateProductQRCodeInfo(ctsXform);
            }
        }

    }
}
