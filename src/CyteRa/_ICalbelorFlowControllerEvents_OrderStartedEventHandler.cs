/*
 * Handler signature for OrderStarted, DispId 1; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderStartedEventHandler([In] int nOrderId);
}
