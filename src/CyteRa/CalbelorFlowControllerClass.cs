/*
 * Exposes a COM flow controller to managed callers as a class with no fields, whose every method
 * and event is extern, so each call runs in the COM object the runtime creates behind it. Callers
 * act on orders by integer id through the numbered dispatch methods (start, pause, resume, cancel,
 * reprioritise, list, query tasks). They learn of progress through the fifteen events, which the
 * ComSourceInterfaces attribute ties to the _ICalbelorFlowControllerEvents source interface. Each
 * dispatch method has an extern twin that explicitly implements ICalbelorFlowController or, for
 * Ping, ICalbelorDiagnostic, so a call made through either interface also reaches the COM object.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with a Guid makes new CalbelorFlowControllerClass() create the COM object
    /// registered under that class id. ClassInterfaceType.None adds no class interface of its own,
    /// so members are reached through the interfaces listed on the class.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("0CA9AF85-2FDC-4533-8D5D-9D4698600923"), ComSourceInterfaces("CyteRa._ICalbelorFlowControllerEvents\0\0"), ComImport]
    public class CalbelorFlowControllerClass : ICalbelorFlowControllerDisp, CalbelorFlowController, _ICalbelorFlowControllerEvents_Event, ICalbelorFlowController, ICalbelorDiagnostic
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime leaves the body to the runtime, which forwards
        /// the call to the COM object. The DispId numbers, 1 to 12 in this block, are the ids
        /// late-bound callers use, so each must keep matching the server's numbering.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void StartOrder([In] int nOrderId, [In] bool bStartPaused);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void PauseOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void CancelOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void ResumeOrder([In] int nOrderId);
        /// <summary>
        /// The out object arrives as a VARIANT converted by the interop marshaller, so its runtime
        /// type is whatever the server put in it. Test its type before casting instead of assuming
        /// a particular array type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern void ListActiveOrders([Out, MarshalAs(UnmanagedType.Struct)] out object arrOrderIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        public virtual extern void ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern void GetActiveTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks);
        /// <summary>
        /// The configuration string crosses as a BSTR; a null string crosses as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        /// <summary>
        /// Unlike the methods above, these parameters carry no [In] marker, but by-value ints,
        /// bools and strings marshal inward either way, so the call behaves the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        public virtual extern void StartOrderWithRecipe(int nOrderId, bool bStartPaused, [MarshalAs(UnmanagedType.BStr)] string bstrRecipe);
        /// <summary>
        /// Both outs are filled by the server in one call and, like ListActiveOrders, come back as
        /// VARIANTs whose element types the server decides.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        public virtual extern void GetAllTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTaskStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void Shutdown();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern void Ping();
        /// <summary>
        /// These explicit twins carry no DispId and take their call binding from the
        /// ICalbelorFlowController declaration. Being extern, they need no body that calls the
        /// public methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.StartOrder([In] int nOrderId, [In] bool bStartPaused);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.PauseOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.CancelOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.ResumeOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.ListActiveOrders([Out, MarshalAs(UnmanagedType.Struct)] out object arrOrderIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.GetActiveTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.Init([In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.StartOrderWithRecipe(int nOrderId, bool bStartPaused, [MarshalAs(UnmanagedType.BStr)] string bstrRecipe);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.GetAllTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTaskStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorFlowController.Shutdown();
        /// <summary>
        /// Ping is the one member here implementing ICalbelorDiagnostic; the public Ping with
        /// DispId 12 serves dispatch callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ICalbelorDiagnostic.Ping();
        /// <summary>
        /// The events are extern too, so adding or removing a handler goes through the runtime's
        /// COM event support against the server's _ICalbelorFlowControllerEvents source rather than
        /// through a managed delegate field.
        /// </summary>
        public virtual extern event _ICalbelorFlowControllerEvents_OrderStartedEventHandler OrderStarted;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderCompletedEventHandler OrderCompleted;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderPausingEventHandler OrderPausing;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderPausedEventHandler OrderPaused;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderCancellingEventHandler OrderCancelling;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderCancelledEventHandler OrderCancelled;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderResumingEventHandler OrderResuming;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderResumedEventHandler OrderResumed;
        public virtual extern event _ICalbelorFlowControllerEvents_TaskInfoEventHandler TaskInfo;
        public virtual extern event _ICalbelorFlowControllerEvents_TaskCompleteEventHandler TaskComplete;
        public virtual extern event _ICalbelorFlowControllerEvents_TaskFailedEventHandler TaskFailed;
        public virtual extern event _ICalbelorFlowControllerEvents_TaskStartedEventHandler TaskStarted;
        public virtual extern event _ICalbelorFlowControllerEvents_RecipeUpdatedEventHandler RecipeUpdated;
        public virtual extern event _ICalbelorFlowControllerEvents_TaskQueuedEventHandler TaskQueued;
        public virtual extern event _ICalbelorFlowControllerEvents_OrderUpdatedEventHandler OrderUpdated;
    }
}
