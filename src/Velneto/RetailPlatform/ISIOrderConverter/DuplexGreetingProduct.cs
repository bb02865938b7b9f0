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
    public class DuplexGreetingProduct : MultiPageProduct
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

            try
            {
                if (!mOK)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                if (mDestination == null)
                    return; // Not a log error -- base class should have logged the error context-sensitively

                mOK = false;    // Assume failure until success is assured

                // If there are exactly 2 inputs (then do nothing, since inputs are in correct order for non-folded greetings)
                // If there are exactly 4 inputs:
                //    The inputs are supplied in order of printing. So, they are:
                //      [0] Cover
                //      [1] Inside Right
                //      [2] Inside Left
                //      [3] Back
                //    We need to re-order them so they are
                //      [0] Cover
                //      [1] Back
                //      [2] Inside Left
                //      [3] Inside Right
                // Otherwise throw an error

                if (mAssets.Count != 2 && mAssets.Count != 4)
                {
                    Log.LogErr("Duplex greeting card product requires either exactly two (flat duplex) or exactly four (folded duplex) inputs (one per card-face) (ISI product code = \"{0}\") (order file name = \"{1}\")",
                        mProductCode, mOrderFileName);
                    errorHelper.AddError(
                        ISIValidationErrors.ErrorType.ProductRequiresExactNumberOfInputs,
                        Safe(orderLine.OrderLineID),
                        Safe(mProductCode),
                        null,
                        new string[] { "Expected", "2 (flat duplex) or 4 (folded duplex)", "Actual", mAssets.Count.ToString() });
                    return;
                }
                if (mAssets.Count == 4)
                {
                    AssetReference temp = mAssets[3];
                    mAssets[3] = mAssets[1];
                    mAssets[1] = temp;
                }

                // If the first (cover) has an asset associated, and there are four pages,	and the inital rotation of
                // the cover asset is landscape orientation, rotate page 2 (after re-ordering, should be the back of the last page)
                // by 180 degrees. The folding assumes the back is upside-down relative to the front so that they line up in print.
                // In order to avoid users or clients from having to rotate the asset their selves when going to seam it together, we are
                // just rotating the print to be correct.
                if (!mAssets[0].IsPlaceHolder && mAssets.Count == 4)
                {
                    ProductEdits peg = GetTemporaryProductEdits(0);
                    if (IsLandscape(peg))
                    {
                        mAssets[1].Rotate(180);
                    }
                }

                // Success!
                mOK = true;
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in DuplexGreetingProduct.Init (order file = \"{0}\"): {1}", mOrderFileName, ex.ToString());
                errorHelper.AddError(
                    ISIValidationErrors.ErrorType.ProductConfigurationError,
                    Safe(orderLine.OrderLineID),
                    Safe(mProductCode),
                    null,
                    new string[] { "Exception", ex.ToString() });
            }
        }

        //=======================================================================
        //          Private members
        //=======================================================================

        //-----------------------------------------------------------------------
        private ProductEdits GetTemporaryProductEdits(int assetIndex)
        {
            ProductEdits    ped = null;
            try
            {
                ped = mAssets[assetIndex].GetProductEdits(null, Log);
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception in DuplexGreetingProduct.GetTemporaryProductEdits (order file = \"{0}\") when getting ProductEdits for asset \"{1}\": {2}",
                    mOrderFileName, mAssets[assetIndex].TheAsset.Path, ex.ToString());
            }
            return ped;
        }

    } //=============== END OF CLASS DuplexGreetingProduct ======================

}
