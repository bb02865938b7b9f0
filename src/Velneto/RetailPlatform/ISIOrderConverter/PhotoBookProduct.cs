/*
 * Turns an ISI order line for a photo book into a single bundle shopping cart item. After the base
 * product setup, Init checks that there is at least one asset, that all assets are images and that
 * the product's definition has the BundleSpec factory ID, and then takes a fresh multi-page group
 * number. AddToShoppingCart runs only when Init left the product OK. It builds one input per asset
 * in order, creates the bundle item by reflection, copies the product settings onto it and adds it
 * to the cart.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.ShoppingCart;
using ProductInfo = Velneto.RetailPlatform.ShoppingCart.ProductInfo;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class PhotoBookProduct : Product
    {
        /// <summary>
        /// Taken from the shared issuer once Init passes every check, and set on the bundle item as
        /// its MultiPageGroupNumber.
        /// </summary>
        private int mMultiPageGroupNumber;

        public PhotoBookProduct()
        { }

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
                // mOK is cleared so that every early return or exception below leaves the product
                // not OK.
                mOK = false;
                
                // sanity check - if there are no assets at all (not even missing assets)
                // then there's no point in creating the photobook
                if (mAssets.Count < 1) 
                {
                    Log.LogErr("Cannot create a photo book with no pages (ISI product code = \"{0}\") (order file name = \"{1}\")",
                        mProductCode, mOrderFileName);
                    errorHelper.AddError(ISIValidationErrors.ErrorType.NO_ASSETS, Safe(orderLine.OrderLineID), Safe(mProductCode));
                    return; 
                }

                if (!CheckForImageAssets(errorHelper))
                {
                    Log.LogErr("All assets for a photo book must be images (ISI product code = \"{0}\") (order file name = \"{1}\")", mProductCode, mOrderFileName);
                    // The error will already have been added to the errorHelper
                    return;
                }


                ProductInfo.ProductDefinition pd = RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(rpProductIdentifier);
                string dispatchIdentifier = pd.FactoryID;
                // The comparison ignores case, so "bundlespec" also passes; a null FactoryID
                // fails.
                if (dispatchIdentifier == null || string.Compare(dispatchIdentifier, "BundleSpec", true) != 0)
                {
                    Log.LogErr("Product identifier \"{0}\" passed to PhotoBookProduct.Init is not a BundleSpec (order file = \"{1}\") (ISI product code = \"{2}\")",
                        rpProductIdentifier, mOrderFileName, mProductCode);
                    errorHelper.AddError(ISIValidationErrors.ErrorType.CONFIGURATION_ERROR, Safe(orderLine.OrderLineID), Safe(mProductCode), null,
                        new string[] { "Message", string.Format("Configuration Error: ProductIdentifier \"{0}\" is not a \"BundleSpec\"", mProductIdentifier) });
                    return;
                }
                // The number is taken last, so only a photo book that passed every check uses one
                // up.
                mMultiPageGroupNumber = mpgnIssuer.GetNewMultiPageGroupNumber();
                mOK = true;
            }
            catch (System.Exception e)
            {
                // Exceptions, for example from the definition lookup, are recorded as a
                // configuration error and leave mOK false.
                Log.LogErr("Exception in PhotoBookProduct.Init (order file = \"{0}\"): {1}", mOrderFileName, e.ToString());
                errorHelper.AddError(ISIValidationErrors.ErrorType.CONFIGURATION_ERROR, Safe(orderLine.OrderLineID), Safe(mProductCode), null,
                    new string[] { "Exception", e.ToString()});
            }
        }

        /// <summary>
        /// Returns true only after the finished bundle item has been added to the cart. It returns
        /// false, after logging, when Init did not succeed, when there is no destination or when
        /// building the item throws.
        /// </summary>
        public override bool AddToShoppingCart(
            ShoppingCart.ShoppingCart cart, 
            Dictionary<string,object> attrs, 
            Dictionary<string,string> modifiers, 
            InputMedia mediaObj)
        {
            if (!OK)
            {
                Log.LogErr("PhotoBookProduct.AddToShoppingCart called, but the status of the object is not okay (order file = \"{0}\")",
                    mOrderFileName);
                return false;
            }
            if (mDestination == null)
            {
                Log.LogErr("PhotoBookProduct.AddToShoppingCart called, but there is no destination associated with the product (product identifier = \"{0}\") (ISI product code = \"{1}\") (order file = \"{2}\")", 
                    mProductIdentifier, mProductCode, mOrderFileName);
                return false;
            }
            int numCartItemsAddedSoFar = 0;
            try
            {
                int n = 0;
                string mediaName = null;

                // turn the list of assets into a list of product inputs
                List<IProductCompoundInput> inputList = new List<IProductCompoundInput>();
                // The inputs are handed to the bundle constructor in the same order as the assets.
                for (n = 0; n < mAssets.Count; n++)
                {
                    inputList.Add(mAssets[n].GetProductEdits(mediaObj,Log));    
                }
                
                // Use reflection so that we don't need to directly reference PhotoBook.dll
                // (we only use PhotoBook.dll if we're actually going to make a photo book,
                // so the DLL is deployed as plug-in module)
                System.Type pbType = System.Type.GetType("Velneto.RetailPlatform.PhotoBook.PhotoBook, Velneto.RetailPlatform.PhotoBook, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
                // If the type cannot be loaded, GetType returns null and CreateInstance throws,
                // and the catch turns that into false. CreateInstance picks the constructor that
                // matches the argument list: identifier, destination, inputs and media name.
                IShoppingCartItem sci = (IShoppingCartItem)System.Activator.CreateInstance(pbType, mProductIdentifier, mDestination, 
                    inputList, mediaName);                                                                        
                
                // copy common product info
                sci.NumberOfCopies = Quantity;
                sci.MultiPageGroupNumber = mMultiPageGroupNumber;
                AddAttributesAndModifiers(sci,attrs,modifiers);
                // The page number override is set only when PageNumbersEnabled has a value and the
                // item supports page numbering; otherwise the item keeps its own setting.
                bool? pageNumbersEnabled = PageNumbersEnabled;
                if (pageNumbersEnabled.HasValue)
                {
                    IPageNumberableShoppingCartItem pnsci = sci as IPageNumberableShoppingCartItem;
                    if (pnsci != null)
                    {
                        pnsci.PageNumbersEnabledOverride = pageNumbersEnabled.Value;
                    }
                }

                SetMediaSurface(sci);
                AddOrderLineInfo(sci);
                SetFinishingInstructions(sci);

                // Every contained item that implements INet2RetailShoppingCartItem is flagged
                // OmitFromInvoice.
                foreach (IShoppingCartItem containedItem in sci.ContainedShoppingCartItems)
                {
                    INet2RetailShoppingCartItem net2ContainedItem = containedItem as INet2RetailShoppingCartItem;
                    if (net2ContainedItem != null)
                    {
                        net2ContainedItem.OmitFromInvoice = true;
                    }
                }
                
                // All settings are applied before this call, so the item enters the cart already
                // complete.
                cart.AddItem(sci);
                
                numCartItemsAddedSoFar ++;
                return true;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception when creating product (ISI product code = \"{0}\") (product identifier = \"{1}\") (destination = \"{2}\") (order file = \"{3}\"): {4}",
                    mProductCode, mProductIdentifier, mDestination, mOrderFileName, e.ToString());
                // remove any products that were added before the failure (or cause of the failure),
                // so we're left with a consistent shopping cart
                while (numCartItemsAddedSoFar > 0)
                {
                    // Items are removed from the end of the cart, one for each item this call
                    // counted as added.
                    cart.RemoveItem(cart.GetItemAt(cart.NumberOfProducts - 1));
                    numCartItemsAddedSoFar --;
                }
            }
            return false;
        }
    }
}
