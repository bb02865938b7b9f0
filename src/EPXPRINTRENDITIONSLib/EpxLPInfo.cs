/*
 * Declares an IUnknown-based COM interface that reports how many LPs exist and, for a given index,
 * returns a BSTR string plus that LP's object as an untyped IUnknown.
 * IEpxPrinterSelection2.SelectPrinter2 takes it as an argument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    [ComImport, System.Runtime.InteropServices.Guid("AD9C4821-F7A6-493D-9C2D-F39D89728DCF"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxLPInfo
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNumLPs();
        /// <summary>
        /// The string is the method result and the object comes back through the out parameter. A
        /// failing HRESULT is raised as an exception because PreserveSig is not set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLPInfo([In] int nLPIndex, [MarshalAs(UnmanagedType.IUnknown)] out object ppUnkLP);
    }
    #endregion
}
