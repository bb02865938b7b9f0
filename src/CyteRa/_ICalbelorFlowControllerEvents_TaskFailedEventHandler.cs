/*
 * Handler signature for TaskFailed, DispId 11; it keeps that event's OrderId parameter name and
 * [In] attributes.
 */
namespace CyteRa
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_TaskFailedEventHandler([In] int OrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
}
