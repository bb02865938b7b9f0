/*
 * Handler signature for OrderPaused, DispId 4, with reason; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderPausedEventHandler([In] int nOrderId, [In] CalbelorFlowEventQualifier pausedReason);
}
