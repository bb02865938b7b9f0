/*
 * Declares the COM event interface reporting an order added, changed or removed, each passing only
 * its integer order id.
 */
namespace EPXORDERSTATUSLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 is dispatch-only, so events are matched by DispId, not vtable position.
    /// </summary>
    [Guid("38D32719-C227-44E2-93B8-7FD407EE6EAD"), ComImport, InterfaceType((short) 2), TypeLibType((short) 0x1000)]
    public interface _IEpxOrderStatusCollectionEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnNewOrder([In] int orderid);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void OnOrderUpdated([In] int orderid);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void OnOrderDeleted([In] int orderid);
    }
}
