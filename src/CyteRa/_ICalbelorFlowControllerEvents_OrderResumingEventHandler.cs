/*
 * Handler signature for OrderResuming, DispId 7; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderResumingEventHandler([In] int nOrderId);
}
