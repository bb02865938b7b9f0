/*
 * Handler signature for OrderCancelled, DispId 6, with reason; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderCancelledEventHandler([In] int nOrderId, [In] CalbelorFlowEventQualifier cancelledReason);
}
