/*
 * COM vtable interface, found by its GUID, with a single Ping call that takes no arguments; a
 * failing HRESULT from the native object surfaces as a managed exception.
 */
namespace CyteRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DA2295D4-C634-44F5-9861-E0D0AAF59CC1"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ICalbelorDiagnostic
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Ping();
    }
}
