/*
 * Declares what pickup-time calculators expose: a settable pickup time, generation from a cart or
 * an order, and a completion time in seconds.
 */
using System;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.PickupTime
{
    public interface IPickupTimeCalculatorBase
    {
        DateTime PickupTime { get; set; }

        DateTime GeneratePickupTime(IShoppingCart cart);

        DateTime GeneratePickupTime(IOrderAccessor orderAccessor);
    }

    public interface INeedACompletionTime
    {
        int CompletionTimeInSeconds { get; set; }
    }
}
