/*
 * Enumerates tick label layouts; None is zero, so it is the default value.
 */
namespace Velneto.DPS.LabelPrinter
{
    public enum TickLayout
    {
        None,
        Standard,
        Net2retail,
        AllItemsWithAmountDue
    }
}
