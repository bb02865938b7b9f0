/*
 * Placeholder product for order lines that cannot be converted. It keeps the product code but
 * never becomes ready, and AddToShoppingCart throws NotImplementedException instead of adding
 * anything.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DummyProduct : Product {

        /// <summary>
        /// Stores the code so the failed line can still be identified, and starts with mOK false.
        /// </summary>
        public DummyProduct(string productCode) {
            mOK = false;
            mProductCode = productCode;
        }

        /// <summary>
        /// Ignores every argument and keeps mOK false, including on repeated calls.
        /// </summary>
        public override void Init(string rpProductIdentifier, OrderLineType orderLine, Order order, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode, bool cropToFill, string orderFileName, DestinationList destinationList, ProductUsageList productUsageList, MultiPageGroupNumberIssuer mpgnIssuer, NameMap nameMap, IBOFactory boFactory, LoggingHelper log, ISIErrorHelper errorHelper) {
            mOK = false;
        }

        public override bool AddToShoppingCart(Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart, Dictionary<string, object> attrs, Dictionary<string, string> modifiers, Velneto.RetailPlatform.Input.InputMedia mediaObj) {
            throw new NotImplementedException("Velneto.RetailPlatform.ISIOrderConverter.DummyProduct does not implement AddToShoppingCart.  It is only meant to be used as a place-holder for products that have something wrong with them.");
        }

    }
}
