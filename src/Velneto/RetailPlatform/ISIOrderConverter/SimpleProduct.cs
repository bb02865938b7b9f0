/*
 * Turns one order line into exactly one shopping-cart item. Init runs the base product setup and
 * then only checks that the object is still OK, has a destination, and has only image assets. mOK
 * stays false on any failure. AddToShoppingCart builds a single ProductInfo for the product
 * identifier and destination, with copies, media surface, attributes and order-line info. It adds
 * every asset as an input in order with a default crop, applies finishing instructions and an
 * optional CTS file, and adds the item to the cart last. Because the cart is touched only at that
 * final step, an earlier failure leaves the cart as it was.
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
    /// Unlike MultiPageProduct, this class keeps no state of its own and needs no bundle lookup.
    /// </summary>
    public class SimpleProduct : Product
    {
        //=======================================================================
        //          Public properties, methods, and constructor
        //=======================================================================

        //-----------------------------------------------------------------------
        public override void Init(
            string rpProductIdentifier,
            ISIXML.OrderLineType orderLine,
            ISIXML.Order order,
            Dictionary<string, Asset> availableAssets,
            AssetMap assetMap,
            string onRampEnhanceMode,
            bool cropToFill,
            string orderFileName,
            DestinationList destinationList,
            ProductUsageList productUsageList,
            MultiPageGroupNumberIssuer mpgnIssuer,
            NameMap nameMap,
            IBOFactory boFactory,
            LoggingHelper log,
            ISIErrorHelper errorHelper)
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

            // Exceptions from the checks below are logged and reported as configuration errors,
            // and mOK stays false.
            try
            {
                if (!mOK)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                if (mDestination == null)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                // Only the assignment at the end of the try marks the product usable. The early
                // return below and the catch block keep this value.
                mOK = false;    // Assume failure until success is assured

                if (!CheckForImageAssets(errorHelper))
                {
                    Log.LogErr("All assets for a print product must be images (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    return; // ErrorHelper gets set by CheckForImageAssets
                }

                // Success!
                mOK = true;
            }
            catch (Exception ex)
            {
                // The product stays not OK, so AddToShoppingCart later logs and returns false.
                Log.LogErr("Exception in SimpleProduct.Init (order file = \"{0}\"): {1}", mOrderFileName, ex.ToString());
                errorHelper.AddError(
                    ISIValidationErrors.ErrorType.ProductConfigurationError,
                    Safe(orderLine.OrderLineID),
                    Safe(mProductCode),
                    null,
                    new string[] { "Exception", ex.ToString() });
            }
        }

        //-----------------------------------------------------------------------
        public override bool AddToShoppingCart(
            ShoppingCart.ShoppingCart cart,
            Dictionary<string, object> attrs,
            Dictionary<string, string> modifiers,
            InputMedia          mediaObj)
        {
            // Both guards return before the cart is touched.
            if (!OK)
            {
                Log.LogErr("SimpleProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")", mOrderFileName);
                return false;
            }

            if (mDestination == null)
            {
                Log.LogErr("SimpleProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order file = \"{2}\")", mProductIdentifier, mProductCode, mOrderFileName);
                return false;
            }

            try
            {
                // The configured product identifier is used directly, with no bundle or page
                // lookup.
                ProductInfo range = new ProductInfo(mProductIdentifier, mDestination);

                range.NumberOfCopies = Quantity;
                SetMediaSurface(range);
                AddAttributesAndModifiers(range, attrs, modifiers);
                AddOrderLineInfo(range);

                // When mAssets is null the loop is skipped, and the item is still added with no
                // inputs.
                if (mAssets != null)  // this can happen if it's an internal product that doesn't get an input.
                {
                    for (int assetIndex = 0; assetIndex < mAssets.Count; ++assetIndex)
                    {
                        // Inputs are added in mAssets order, and assetIndex is passed on so the
                        // default crop applies to the matching input.
                        ProductEdits peg = mAssets[assetIndex].GetProductEdits(mediaObj, Log);
                        range.AddInput(peg);

                        ApplyDefaultCrop(range, assetIndex, peg);
                    }
                }
            
                SetFinishingInstructions(range);
                OptionallyCreateCTSFile(range);

                // Adding to the cart is the last step, so a failure in any earlier step leaves the
                // cart untouched.
                cart.AddProduct(range);

                return true; // Success!
            }
            catch (Exception ex)
            {
                // No rollback is needed, since at most this one AddProduct call could have changed
                // the cart.
                Log.LogErr("Exception when creating product (ISI product code = \"{0}\") (product identifier = \"{1}\") (destination = \"{2}\") (order file = \"{3}\"): {4}",
                    mProductCode, mProductIdentifier, mDestination, mOrderFileName, ex.ToString());
            }
            // Reached only when an exception was caught.
            return false;
        }

    } //=============== END OF CLASS SimpleProduct ======================

}
