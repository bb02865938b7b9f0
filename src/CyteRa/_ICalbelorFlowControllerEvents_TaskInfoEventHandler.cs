/*
 * Handler signature for TaskInfo, DispId 9: order ID plus provider, task name and info text, all
 * three as BSTRs.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_TaskInfoEventHandler([In] int nOrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName, [In, MarshalAs(UnmanagedType.BStr)] string bstrInfo);
}
