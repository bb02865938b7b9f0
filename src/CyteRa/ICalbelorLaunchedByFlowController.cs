/*
 * COM vtable interface with one call that hands the object a controller as a raw IUnknown, which
 * must be queried for a controller interface before use.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("59C1120F-F797-4622-88EE-51051A354D78"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ICalbelorLaunchedByFlowController
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InitWithFlow([In, MarshalAs(UnmanagedType.IUnknown)] object flowController);
    }
}
