/*
 * Defines a callback signature taking a sender object and an integer order ID.
 */
using System;

namespace Velneto.DPS.AppObjects
{
    public delegate void DeleteOrderHandler(Object sender, int orderId);
}
