/*
 * Enumerates the kinds of order update, each pinned to an explicit integer value.
 */
namespace Velneto.DPS.ManageOrders {
    public enum DPSOrderUpdateType {
        GenericUpdate = 0,
        PrinterAssigned = 1,
        Removed = 2,
    }
}
