/*
 * Handler signature for TaskComplete, DispId 10: order ID, provider and task name as BSTRs.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_TaskCompleteEventHandler(int nOrderId, [MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
}
