/*
 * Dispatch-only interface for order and task notifications. Each member is called through
 * IDispatch::Invoke by its DispId, from 1 to 15, so a sink that implements it is matched by
 * number, not by name or position. The delegate types beside it copy the parameter lists of the
 * events they are named after, so handlers can be attached one event at a time.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("FC820A15-7D70-4D1C-81D2-0EE6CBCF710C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICalbelorFlowControllerEvents
    {
        /// <summary>
        /// Order lifecycle events take only the order ID, except for the paused and cancelled ones,
        /// which also carry a reason.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void OrderStarted([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void OrderCompleted([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void OrderPausing([In] int nOrderId);
        /// <summary>
        /// The enum type does not stop integers other than 0 and 1 from arriving as pausedReason.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void OrderPaused([In] int nOrderId, [In] CalbelorFlowEventQualifier pausedReason);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void OrderCancelling([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void OrderCancelled([In] int nOrderId, [In] CalbelorFlowEventQualifier cancelledReason);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void OrderResuming([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void OrderResumed([In] int nOrderId);
        /// <summary>
        /// Carries free-form text as a third BSTR, after the provider and task names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void TaskInfo([In] int nOrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName, [In, MarshalAs(UnmanagedType.BStr)] string bstrInfo);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void TaskComplete(int nOrderId, [MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
        /// <summary>
        /// The parameter is named OrderId here rather than nOrderId, but the differing name leaves
        /// the DispId and the argument position unchanged.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TaskFailed([In] int OrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void TaskStarted([In] int OrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
        /// <summary>
        /// This member and the two after it lack [In], but by-value parameters are marshalled
        /// inward only either way.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RecipeUpdated(int nOrderId);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TaskQueued(int nOrderId, [MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [MarshalAs(UnmanagedType.BStr)] string bstrTaskName);
        /// <summary>
        /// updatePerformed names the kind of change; CalbelorOrderUpdateEvent defines only a
        /// priority change.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OrderUpdated(int nOrderId, CalbelorOrderUpdateEvent updatePerformed);
    }
}
