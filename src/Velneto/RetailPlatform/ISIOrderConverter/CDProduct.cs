/*
 * Turns an ISI order line for a CD into shopping cart products. Init runs the base product setup
 * first, then validates the line and records whether the CD is an archive and whether it carries
 * an index print; AddToShoppingCart later reads those flags to build the cart entries. A CD
 * becomes one product holding an input per asset. When an index print is requested, a second
 * product for the configured virtual index print is added, and both products are tagged with the
 * same hub ID. AddToShoppingCart adds nothing unless Init left the product OK, and if it fails
 * partway it removes the products it had already added to the cart.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class CDProduct : Product
    {
        /// <summary>
        /// Set from the IsArchive product property. Archive CDs take each asset's raw source
        /// instead of its product edits, and they skip the all-images check.
        /// </summary>
        private bool mIsArchive;
        /// <summary>
        /// Read from the order line's IndexPrint attribute, which defaults to false when absent.
        /// </summary>
        private bool mHasIndexPrint;
        /// <summary>
        /// Identifier and destination of the virtual index print product; both are filled only when
        /// mHasIndexPrint is true.
        /// </summary>
        private string mVirtualIndexPrintIdentifier;
        private string mVirtualIndexPrintDestination;

        public CDProduct()
        { }
        
        /// <summary>
        /// Any failure here logs, records an error with errorHelper and leaves mOK false, so
        /// AddToShoppingCart later refuses the product.
        /// </summary>
        public override void Init(
            string rpProductIdentifier, 
            OrderLineType orderLine, 
            Order order,
            Dictionary<string,Asset> availableAssets, 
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
            base.Init (rpProductIdentifier, orderLine, order, availableAssets, assetMap, onRampEnhanceMode, cropToFill, 
                orderFileName, destinationList, productUsageList, mpgnIssuer, nameMap, boFactory, log, errorHelper);
            try
            {
                // If the base setup failed or found no destination, this returns at once and
                // leaves mOK as the base set it.
                if (!mOK) { return; }
                if (mDestination == null) { return; }
                // mOK is cleared here so that every early return or exception below leaves the
                // product not OK; only the last line of the try sets it back to true.
                mOK = false;

                // sanity check - if there are no assets at all (not even missing assets)
                // then there's no point in creating the product
                if (mAssets.Count < 1) 
                {
                    Log.LogErr("Cannot create a CD with no assets (ISI product code = \"{0}\") (order file name = \"{1}\")",
                        mProductCode, mOrderFileName);
                    errorHelper.AddError(ISIValidationErrors.ErrorType.NO_ASSETS, Safe(orderLine.OrderLineID), Safe(mProductCode));
                    return; 
                }

                // check if there is an index print
                mHasIndexPrint = GetOrderLineAttribute("IndexPrint", orderLine, false);
                if (mHasIndexPrint)
                {
                    // Index print flags are only placed on image inputs, so a CD that asks for an
                    // index print needs at least one image asset.
                    if (NumberOfImageInputs == 0)
                    {
                        Log.LogErr("A CD with index print must have at least one image input (ISI product code = \"{0}\") (order file name = \"{1}\")",mProductCode,mOrderFileName);
                        errorHelper.AddError(ISIValidationErrors.ErrorType.INDEX_PRINT_BUT_NO_IMAGE_ASSETS, Safe(orderLine.OrderLineID), Safe(mProductCode));
                        return;
                    }
                    // A null identifier here means the product property gave no value or its
                    // lookup threw. Either case is reported as a configuration error.
                    mVirtualIndexPrintIdentifier = GetIndexPrintIdentifier(boFactory);
                    if (mVirtualIndexPrintIdentifier == null)
                    {
                        Log.LogErr("No virtual index print identifier configured for CD product with identifier \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")",
                            mProductIdentifier, mProductCode, mOrderFileName);
                        errorHelper.AddError(ISIValidationErrors.ErrorType.CONFIGURATION_ERROR, Safe(orderLine.OrderLineID), Safe(mProductCode), null,
                            new string[] { "Message", string.Format("Configuration Error: No virtual index print identifier for ProductIdentifier \"{0}\"",mProductIdentifier)});
                        return;                    
                    }
                    // The index print gets its own destination, chosen with the CD's service level
                    // and the personal media surface.
                    mVirtualIndexPrintDestination = destinationList.GetDestination(
                        mVirtualIndexPrintIdentifier, mServiceLevel, MediaSurface.PERSONAL
                        );
                    if (mVirtualIndexPrintDestination == null)
                    {
                        Log.LogErr("Failed to get a destination for virtual index print product \"{0}\" (ISI product code = \"{1}\") (order file name = \"{2}\")", 
                            mVirtualIndexPrintIdentifier, mProductCode, mOrderFileName);
                        errorHelper.AddError(ISIValidationErrors.ErrorType.NO_DESTINATIONS_AFTER_FILTERING, Safe(orderLine.OrderLineID), Safe(mProductCode));
                        return;
                   }
                }

                // if this is an archive, it doesn't need any input media,
                // but non-archive CDs do. So all non-archive assets must be images
                mIsArchive = GetProductProperty("IsArchive", boFactory,false);
                // CheckForImageAssets is handed errorHelper, so no separate error is added here,
                // only a log line.
                if (!mIsArchive && !CheckForImageAssets(errorHelper))
                {
                    Log.LogErr("All assets for a non-archive CD must be images (ISI product code = \"{0}\") (order file name = \"{1}\")",mProductCode,mOrderFileName);
                    return;
                }
                mOK = true;
            }
            catch (System.Exception e)
            {
                // Any exception, including one from a destination or property lookup, is recorded
                // as a configuration error and leaves mOK false.
                Log.LogErr("EXCEPTION in CDProduct.Init (order line ID = \"{0}\") (order file = \"{1}\"): {2}", mOrderLine.OrderLineID, mOrderFileName, e.ToString());
                errorHelper.AddError(ISIValidationErrors.ErrorType.CONFIGURATION_ERROR, Safe(orderLine.OrderLineID), Safe(mProductCode), null,
                    new string[] { "Exception", e.ToString()});
            }
        }

        /// <summary>
        /// Returns true once the CD product, plus the index print product when one is needed, is in
        /// the cart. On an exception, the products this call added are removed again before it
        /// returns false.
        /// </summary>
        public override bool AddToShoppingCart(
            ShoppingCart.ShoppingCart cart, 
            Dictionary<string,object> attrs, 
            Dictionary<string,string> modifiers,
            InputMedia mediaObj)
        {
            if (!OK)
            {
                Log.LogErr("CDProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")",mOrderFileName);
                return false;
            }
            if (mDestination == null)
            {
                Log.LogErr("CDProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order line ID = \"{2}\") (order file = \"{3}\")", 
                    mProductIdentifier, mProductCode, mOrderLine.OrderLineID, mOrderFileName);
                return false;
            }
            int numAddedToCart = 0;
            try
            {
                // all the products of this CD share the same hub ID
                string cdHubID = cart.NumberOfProducts.ToString();
                // allocate a number to describe the CD product, 
                // and copy common product info
                ProductInfo productInfo = new ProductInfo(mProductIdentifier, mDestination);
                productInfo.NumberOfCopies = Quantity;
                productInfo.SetAttribute("cdhubid", cdHubID);
                AddAttributesAndModifiers(productInfo,attrs,modifiers);
                AddOrderLineInfo(productInfo);
                SetFinishingInstructions(productInfo);

                // add product to cart
                cart.AddProduct(productInfo);
                // The product is counted right after it is added, because its inputs are attached
                // afterwards; if attaching an input throws, the catch still removes this product.
                numAddedToCart ++;

                // allocate a product input node for each asset
                foreach (AssetReference ar in mAssets)
                {
                    // Archive CDs carry each asset's source as it is; other CDs carry the asset's
                    // product edits.
                    if (mIsArchive)
                    {
                        productInfo.AddInput(ar.GetSource(mediaObj,Log));
                    }
                    else
                    {
                        productInfo.AddInput(ar.GetProductEdits(mediaObj,Log));
                    }
                    // The index CurrentNumberOfInputs-1 points at the input just added. Only image
                    // assets receive the index print flag.
                    if (mHasIndexPrint && ar.IsImage)
                    {
                        // mark product input as a source of index prints
                        productInfo.SetProductInputFlags(productInfo.CurrentNumberOfInputs-1,ProductInputFlags.PRODUCT_INPUT_INDEX_PRINT);
                    }                    
                }
                if (mHasIndexPrint)
                {
                    // The index print is a separate cart product with the same copy count, hub ID,
                    // attributes and modifiers, plus a media surface. It gets no inputs or order
                    // line info here.
                    productInfo = new ProductInfo(mVirtualIndexPrintIdentifier,mVirtualIndexPrintDestination);
                    productInfo.NumberOfCopies = Quantity;
                    productInfo.SetAttribute("cdhubid", cdHubID);
                    SetMediaSurface(productInfo);
                    AddAttributesAndModifiers(productInfo,attrs,modifiers);
                    cart.AddProduct(productInfo);
                    numAddedToCart ++;
                }
                return true;
            }
            catch (System.Exception e)
            {
                Log.LogErr("EXCEPTION in CDProduct.AddToShoppingCart (order line ID = \"{0}\") (order file = \"{1}\"): {2}",
                    mOrderLine.OrderLineID, mOrderFileName,e.ToString());
                // remove any products that were added before thefailure (or cause of the failure),
                // so we're left with a consistent shopping cart
                while (numAddedToCart > 0)
                {
                    // Products are removed from the end of the cart, one per count. For example,
                    // one product is removed when the failure came while attaching inputs or
                    // building the index print.
                    cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
                    numAddedToCart --;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads VirtualIndexPrintProductIdentifier from the product properties. If that read
        /// throws, it logs the exception and returns null.
        /// </summary>
        private string GetIndexPrintIdentifier(IBOFactory boFactory)
        {
            string rpProductIdentifier = null;
            try
            {
                rpProductIdentifier = GetProductProperty("VirtualIndexPrintProductIdentifier", boFactory);
            }
            catch (System.Exception e)
            {
                Log.LogErr("EXCEPTION in CDProduct.GetIndexPrintIdentifier (productidentifier = \"{0}\") (destination = \"{1}\") (order file = \"{2}\"): {3}",
                    mProductIdentifier,mDestination,mOrderFileName,e.ToString());
            }
            return rpProductIdentifier;
        }
    }
}
