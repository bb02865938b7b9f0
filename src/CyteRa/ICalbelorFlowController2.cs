/*
 * Extends the controller's vtable interface with two start calls that take an extra completion
 * flag. .NET COM interop does not place base interface members in a derived interface's vtable, so
 * all eleven inherited methods are declared again here, in the same order and ahead of the new
 * ones. Dropping or reordering them would send StartOrder2 and StartOrderWithRecipe2 to the wrong
 * native slots. Casting a COM object to this type performs a QueryInterface for this GUID and
 * throws InvalidCastException if the object lacks the interface.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation), Guid("8DC27775-F12B-40C7-A95B-9777F9354E49")]
    public interface ICalbelorFlowController2 : ICalbelorFlowController
    {
        /// <summary>
        /// These redeclarations hide the inherited members, so calls typed as this interface use
        /// this vtable's slots and not the base interface's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartOrder([In] int nOrderId, [In] bool bStartPaused);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PauseOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CancelOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ResumeOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ListActiveOrders([Out, MarshalAs(UnmanagedType.Struct)] out object arrOrderIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetActiveTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartOrderWithRecipe(int nOrderId, bool bStartPaused, [MarshalAs(UnmanagedType.BStr)] string bstrRecipe);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetAllTasks([In] int nOrderId, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTasks, [Out, MarshalAs(UnmanagedType.Struct)] out object pArrTaskStatus);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Shutdown();
        /// <summary>
        /// First method beyond the eleven repeated ones. Its slot directly follows Shutdown, so it
        /// must stay in this position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartOrder2([In] int nOrderId, [In] bool bStartPaused, [In] bool bMarkOrderComplete);
        /// <summary>
        /// Takes the same arguments as StartOrderWithRecipe plus the completion flag; it must
        /// remain last to keep the vtable order intact.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartOrderWithRecipe2(int nOrderId, bool bStartPaused, [MarshalAs(UnmanagedType.BStr)] string bstrRecipe, [In] bool bMarkOrderComplete);
    }
}
