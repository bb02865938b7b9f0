/*
 * Declares an IUnknown-based COM interface with only GetPreviewChain, the same call
 * IEpxPrintRendition exposes on its dual interface, bound here by vtable slot instead of DispId.
 * The result is an untyped IUnknown wrapper that callers cast to the interface they need.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    [ComImport, System.Runtime.InteropServices.Guid("000ACA83-C844-4B53-8C0A-7D90DE1377C7"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxRenditionPreviewImage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetPreviewChain();
    }
    #endregion
}
