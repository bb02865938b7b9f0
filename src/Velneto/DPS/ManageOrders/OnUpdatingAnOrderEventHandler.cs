/*
 * Declares a delegate type for handlers that take an integer order ID and return nothing.
 */
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.ManageOrders
{
    public delegate void OrderPickedupEventHandler2(int nOrderID);
}
