/*
 * Contract every converter product meets. Init receives one order line plus order-wide context
 * such as assets, destinations, logging and error collection. The properties then report the
 * outcome, and AddToShoppingCart puts the result into a cart, returning false on failure.
 * DVDProduct refuses AddToShoppingCart unless OK is true, so Init comes first.
 */
using System.Collections.Generic;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ISIXML;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public interface IISIProduct {

        void Init(string rpProductIdentifier, OrderLineType orderLine, Order order, Dictionary<string, Asset> availableAssets, AssetMap assetMap, string onRampEnhanceMode, bool cropToFill, string orderFileName, DestinationList destinationList, ProductUsageList productUsageList, MultiPageGroupNumberIssuer mpgnIssuer, NameMap nameMap, IBOFactory boFactory, LoggingHelper log, ISIErrorHelper errorHelper);

        bool OK { get; }
        int MissingAssets { get; }

        string ProductIdentifier { get; }
        string ProductCode { get; }

        bool HasDestination { get; }

        bool AddToShoppingCart(Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart, Dictionary<string, object> attrs, Dictionary<string, string> modifiers, Velneto.RetailPlatform.Input.InputMedia mediaObj);

    }
}
