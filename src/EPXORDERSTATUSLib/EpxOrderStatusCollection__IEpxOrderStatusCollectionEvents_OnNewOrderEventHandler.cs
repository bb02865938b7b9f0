/*
 * Delegate matching OnNewOrder's signature, hidden from COM by ComVisible(false).
 */
namespace EPXORDERSTATUSLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler([In] int orderid);
}
