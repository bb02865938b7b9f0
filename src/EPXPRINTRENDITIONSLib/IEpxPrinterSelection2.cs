/*
 * Declares an IUnknown-based COM interface with one method. It takes an order id, a product id and
 * an IEpxLPInfo instance, and returns its result as an untyped IUnknown object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    [ComImport, System.Runtime.InteropServices.Guid("30E82F20-74CB-4EF6-9C00-B7328F824B32"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEpxPrinterSelection2
    {
        /// <summary>
        /// pLPInfo is marshaled as an interface pointer, so a managed IEpxLPInfo implementation
        /// reaches native code through a COM callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object SelectPrinter2([In] int lOrderId, [In] int nProductId, [In, MarshalAs(UnmanagedType.Interface)] IEpxLPInfo pLPInfo);
    }
    #endregion
}
