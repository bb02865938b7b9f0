/*
 * Describes the controller as a dual interface. With no InterfaceType attribute, the default
 * InterfaceIsDual applies, so the members fill vtable slots after IDispatch and also carry DispIds
 * for late-bound callers. It joins the controller calls with Ping. Dispatch callers find each
 * method by its DispId while vtable callers rely on declaration order, and here both run from 1 to
 * 12 in the same sequence.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("788A6AC9-738F-4220-9376-66201F823117"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICalbelorFlowControllerDisp
    {
        /// <summary>
        /// Changing a DispId breaks late-bound callers even when the vtable order is left
        /// untouched.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartOrder([In] int nOrderId, [In] bool bStartPaused);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void PauseOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void CancelOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void ResumeOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void ListActiveOrders([Out, MarshalAs(UnmanagedType.Struct)] out object arrOrderIds);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetActiveTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void Init([In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void StartOrderWithRecipe(int nOrderId, bool bStartPaused, [MarshalAs(UnmanagedType.BStr)] string bstrRecipe);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void GetAllTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTaskStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void Shutdown();
        /// <summary>
        /// DispId 12; it has the same name and signature as the Ping on ICalbelorDiagnostic, which
        /// is reached through a separate vtable interface.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Ping();
    }
}
