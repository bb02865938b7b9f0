/*
 * Converts one order line into a multi-page bundle in the shopping cart: one header item plus one
 * page item per asset. Init first runs the base product setup and stops unless that left the
 * object OK with a destination. It then requires at least one asset, all of them images, and a
 * product identifier whose configured FactoryID is "BundleSpec". Finally it looks up exactly one
 * ProductBundle row for the identifier and destination, and keeps that row's bundle group id and
 * page identifier along with a newly issued group number. AddToShoppingCart depends on those
 * fields, so it runs only after a successful Init. DuplexGreetingProduct builds on this Init and
 * then reorders the assets.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;

using Velneto.RetailPlatform.ISIXML;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// Only the success path of Init fills the three private fields at the bottom of the class.
    /// AddToShoppingCart reads them later.
    /// </summary>
    public class MultiPageProduct : Product
    {
        //=======================================================================
        //          Public properties, methods, and constructor
        //=======================================================================

        //-----------------------------------------------------------------------
        public override void Init(
            string                      rpProductIdentifier,
            ISIXML.OrderLineType        orderLine,
            ISIXML.Order                order,
            Dictionary<string, Asset>   availableAssets,
            AssetMap                    assetMap,
            string                      onRampEnhanceMode,
            bool                        cropToFill,
            string                      orderFileName,
            DestinationList             destinationList,
            ProductUsageList            productUsageList,
            MultiPageGroupNumberIssuer  mpgnIssuer,
            NameMap                     nameMap,
            IBOFactory                  boFactory,
            LoggingHelper               log,
            ISIErrorHelper              errorHelper)
        {
            // ======  Validate inputs
            base.Init(
                rpProductIdentifier,
                orderLine,
                order,
                availableAssets,
                assetMap,
                onRampEnhanceMode,
                cropToFill,
                orderFileName,
                destinationList,
                productUsageList,
                mpgnIssuer,
                nameMap,
                boFactory,
                log,
                errorHelper);

            // Everything after base.Init sits inside this try. A thrown exception, such as from
            // the configuration lookup or the row query, leaves mOK false and is reported as a
            // configuration error.
            try
            {
                if (!mOK)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                if (mDestination == null)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                // Every early return below keeps this false value, and so does the catch block.
                // Only the final assignment in the try marks the product usable.
                mOK = false;    // Assume failure until success is assured

                // With zero assets there would be no page items, so the order line is rejected
                // before any configuration lookup.
                if (mAssets.Count < 1)
                {
                    Log.LogErr("Cannot create a photo book or similar product with no pages (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductDoesNotSupportMultipleInputs,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null);
                    return;
                }

                if (!CheckForImageAssets(errorHelper))
                {
                    Log.LogErr("All assets for a photo book or similar product must be images (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    return; // ErrorHelper gets set by CheckForImageAssets
                }

                // Convert the RetailPlatform product identifier into a configured product
                ProductInfo.ProductDefinition prodDefinition = ProductInfo.GetDefinition(rpProductIdentifier);
                string factoryID = prodDefinition.FactoryID;
                // A null FactoryID fails before the comparison. The comparison ignores case, so
                // "bundlespec" is accepted as well as "BundleSpec".
                if (factoryID == null || String.Compare(factoryID, "BundleSpec", true /* ignoreCase */) != 0)
                {
                    Log.LogErr("Product identifier \"{0}\" passed to MultiPageProduct.Init is not a BundleSpec (order file = \"{1}\") (ISI product code = \"{2}\")", rpProductIdentifier, mOrderFileName, mProductCode);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductConfigurationError,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null,
                        new string[] { "Message", String.Format("Configuration Error: ProductIdentifier \"{0}\" is not a \"BundleSpec\"", mProductIdentifier) });
                    return;
                }

                // Do a query to get the product bundle ID and page identifier
                IRowCollectionBase bundleRowColl = (IRowCollectionBase)boFactory.GetBO("ProductBundleCollection");
                // Both values go inside single-quoted literals, so their quotes are doubled. For
                // example, identifier Kid's Book gives "BundleName = 'Kid''s Book' AND Destination
                // = '…'".
                string filter = "BundleName = '" + EscapeFilterValue(rpProductIdentifier) + "' AND Destination = '" + EscapeFilterValue(mDestination) + "'";
                IRow[] rowArray = bundleRowColl.GetRows(true /*autoRetrieve*/, filter);
                // With no matching bundle row there is no page identifier to give the page items,
                // so Init stops here.
                if (rowArray == null || rowArray.Length == 0)
                {
                    Log.LogErr("No ProductBundle business object matching filter \"{0}\" (order file = \"{1}\") (ISI product code = \"{2}\")", filter, mOrderFileName, mProductCode);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductConfigurationError,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null,
                        new string[] { "Message", String.Format("Configuration Error: No ProductBundle matching filter \"{0}\"", filter) });
                    return;
                }
                // Exactly one row is required, because the single row supplies one page identifier
                // for every page.
                if (rowArray.Length > 1)
                {
                    Log.LogErr("Multiple ProductBundle business objects returned for filter \"{0}\" (expected only 1 ProductBundle object -- i.e., all pages same type) (order file = \"{1}\") (ISI product code = \"{2}\")", filter, mOrderFileName, mProductCode);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductConfigurationError,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null,
                        new string[] { "Message", String.Format("Configuration Error: More than one ProductBundle matching filter \"{0}\"", filter) });
                    return;
                }
                // If the column value cannot be cast to int, the exception is handled by the catch
                // block below.
                mBundleGroupID = (int)rowArray[0]["BundleGroupId"];
                // The 'as' cast yields null for a value that is not a string. The check below
                // therefore rejects a missing, wrongly typed or empty page identifier alike.
                mPageIdentifier = rowArray[0]["ProductIdentifier"] as string;
                if (mPageIdentifier == null || mPageIdentifier.Length == 0)
                {
                    Log.LogErr("ProductBundle business object returned for filter \"{0}\" has null or empty page identifier (order file = \"{1}\") (ISI product code = \"{2}\")", filter, mOrderFileName, mProductCode);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductConfigurationError,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null,
                        new string[] { "Message", String.Format("Configuration Error: No page identifier for ProductBundle matching filter \"{0}\"", filter) });
                    return;
                }

                // Issue a multi-page group number
                mMultiPageGroupNumber = mpgnIssuer.GetNewMultiPageGroupNumber();

                // The group number is taken only after every check has passed, so a rejected order
                // line does not use one up.
                mOK = true;	// Success!
            }
            catch (Exception ex)
            {
                // This path leaves mOK false, so a later AddToShoppingCart call logs and returns
                // false.
                Log.LogErr("Exception in MultiPageProduct.Init (order file = \"{0}\"): {1}", mOrderFileName, ex.ToString());
                errorHelper.AddError(
                    ISIValidationErrors.ErrorType.ProductConfigurationError,
                    Safe(orderLine.OrderLineID),
                    Safe(mProductCode),
                    null,
                    new string[] { "Exception", ex.ToString() });
            }
        }

        //-----------------------------------------------------------------------
        public override bool AddToShoppingCart( ShoppingCart.ShoppingCart cart,
                                                Dictionary<string, object> attrs,
                                                Dictionary<string, string> modifiers,
                                                InputMedia          mediaObj)
        {
            // Both guards return before anything is added, so the cart stays unchanged.
            if (!OK)
            {
                Log.LogErr("MultiPageProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")", mOrderFileName);
                return false;
            }

            if (mDestination == null)
            {
                Log.LogErr("MultiPageProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order file = \"{2}\")", mProductIdentifier, mProductCode, mOrderFileName);
                return false;
            }

            // Counts the items this call has put in the cart, so that the catch block removes
            // exactly that many.
            int numSuccessfulSCAdds = 0;
            try
            {

                // Add the PH
                // PERSONAL NOTE THAT I WROTE ON PIECE OF PAPER: Don't know why I named this variable range -- it should just be a product...
                ProductInfo range = new ProductInfo(mProductIdentifier, mDestination);
                // The header gets Quantity copies, and each page item below gets the same count.
                range.NumberOfCopies = Quantity;
                AddAttributesAndModifiers(range, attrs, modifiers);
                AddOrderLineInfo(range);

                range.MultiPageGroupNumber = mMultiPageGroupNumber;
                // range2 keeps a reference to the header after range is reused for the pages. This
                // lets AddBundleParts attach the pages to the header.
                IProductInfo2 range2 = (IProductInfo2)range;


                // Only the header gets AddOrderLineInfo, the bundle group id and finishing
                // instructions. Page items get their media surface and inputs instead.
                range2.BundleGroupId = mBundleGroupID;
                SetFinishingInstructions(range);
                // The header goes into the cart before its pages, so the cart ends with the header
                // followed by the pages in asset order.
                cart.AddProduct(range);
                ++numSuccessfulSCAdds;

                // Add one product piece for each asset
                IProductInfo2[] bundleParts = new IProductInfo2[mAssets.Count];
                // Each asset gives one page item. For example, 3 assets add 4 cart items in all: 1
                // header and 3 pages, all sharing mMultiPageGroupNumber.
                for (int assetIndex = 0; assetIndex < mAssets.Count; ++assetIndex)
                {
                    // Page items use mPageIdentifier from the bundle row, not the header's product
                    // identifier.
                    range = new ProductInfo(mPageIdentifier, mDestination);
                    bundleParts[assetIndex] = (IProductInfo2)range;
                    range.OmitFromInvoice = false;
                    range.NumberOfCopies = Quantity;
                    range.MultiPageGroupNumber = mMultiPageGroupNumber;

                    SetMediaSurface(range);
                    AddAttributesAndModifiers(range, attrs, modifiers);

                    // Each page gets the edits for its own asset. An exception here triggers
                    // removal of everything added so far.
                    ProductEdits peg = mAssets[assetIndex].GetProductEdits(mediaObj, Log);
                    range.AddInput(peg);

                    OptionallyCreateCTSFile(range);

                    cart.AddProduct(range);

                    ++numSuccessfulSCAdds;
                }

                // The pages are linked to the header only after all of them are in the cart. If
                // this call throws, the header and every page are removed.
                range2.AddBundleParts(bundleParts);

                return true; // Success!
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception when creating product (ISI product code = \"{0}\") (product identifier = \"{1}\") (destination = \"{2}\") (order file = \"{3}\"): {4}",
                    mProductCode, mProductIdentifier, mDestination, mOrderFileName, ex.ToString());
                // Removal works from the end of the cart, so the added items must still be the
                // last ones. For example, a failure on the third page follows the header and 2
                // pages (count 3), so the last 3 items are removed.
                for (; numSuccessfulSCAdds > 0; --numSuccessfulSCAdds)
                    cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
            }
            // Reached only after an exception, once the rollback is done.
            return false;
        }

        //=======================================================================
        //          Private members
        //=======================================================================

        //-----------------------------------------------------------------------
        private int mBundleGroupID;
        /// <summary>
        /// Product identifier given to every page item, read from the bundle row's
        /// ProductIdentifier column.
        /// </summary>
        private string mPageIdentifier;
        /// <summary>
        /// Issued once per Init and shared by the header and all of its page items.
        /// </summary>
        private int mMultiPageGroupNumber;

        //-----------------------------------------------------------------------
        private static string EscapeFilterValue(string value)
        {
            // A null value passes through as null. Otherwise each single quote is doubled so the
            // value stays within its quoted filter literal.
            return value == null ? null : value.Replace("'", "''");
        }

    } //=============== END OF CLASS MultiPageProduct ======================

}
