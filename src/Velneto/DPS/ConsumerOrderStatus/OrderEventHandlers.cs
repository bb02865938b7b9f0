using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// Event handler delegate used by Order when all of the order's OrderParts are transferred from
    /// the printer output to the collection basket.
    /// </summary>
    public delegate void OrderPartOutputLocationTransferHandler();

    /// <summary>
    /// Event handler delegate used by Order when an OrderPart passing OrderPartCollection Changes
    /// </summary>
    public delegate void OrderPartStateChangedHandler(FulfillmentPart orderPart);

    /// <summary>
    /// Event handler delegate used by Order when an OrderPart is no longer needs attention
    /// </summary>
    public delegate void OrderAlarmClearedHandler(ActiveOrderViewModel order);
    
    /// <summary>
    /// Event handler delegate used by Order when an OrderPart is removed
    /// </summary>
    public delegate void OrderPartCollectedHandler(FulfillmentPart orderPart);

    /// <summary>
    /// Event handler delegate used by Order when an order is removed from order status
    /// </summary>
    public delegate void OrderRemovedHandler(ActiveOrderViewModel order);

    /// <summary>
    /// Event handler used to indicate the order status animation is ready
    /// </summary>
    public delegate void OrderAnimationEnabledHandler();
    
    /// <summary>
    /// Event Handler indicating a order has completed.
    /// </summary>
    public delegate void OrderCompletedHandler(ActiveOrderViewModel order);
}
