/*
 * Delegate types for order-pickup and scroll-button event notifications.
 */
namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// Handlers get only the order's integer ID, with no sender.
    /// </summary>
    public delegate void OrderPickedupEventHandler(int nOrderID);

    /// <summary>
    /// Uses the usual sender-plus-arguments event pattern.
    /// </summary>
    public delegate void ScrollButtonEventHandler(object sender, ScrollButtonEventArgs args);
}
