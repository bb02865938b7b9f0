/*
 * Declares the parameterless callback type for order-loading notifications.
 */
namespace Velneto.DPS.Preview2 {
    public delegate void OrderLoadingHandler();
}
