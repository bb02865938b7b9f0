/*
 * Handler signature for OrderPausing, DispId 3; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderPausingEventHandler([In] int nOrderId);
}
