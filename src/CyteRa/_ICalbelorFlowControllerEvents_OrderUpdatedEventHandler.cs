/*
 * Handler signature for OrderUpdated, DispId 15; hidden from COM export.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_OrderUpdatedEventHandler(int nOrderId, CalbelorOrderUpdateEvent updatePerformed);
}
