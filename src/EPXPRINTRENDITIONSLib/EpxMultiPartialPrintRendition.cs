/*
 * Declares two separate COM interfaces. One exposes the MultiUpProduct string and the CutListIndex
 * integer as read-write properties. The other adds and removes products by id, and AddProduct2
 * also takes two integer counts. Neither interface inherits from the other, so a caller casts the
 * COM object to each one separately.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    /// <summary>
    /// Calls bind through the vtable, and each property takes a getter slot then a setter slot in
    /// declaration order. The DispIds play no part in these calls.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.Guid("7D8E3BE4-EA52-4B00-9F6B-C53C06F0A38B"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxMultiPartialPrintRendition
    {
        [DispId(1610678272)]
        string MultiUpProduct { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(1610678274)]
        int CutListIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// No InterfaceType is given, so the interface defaults to dual. Early-bound calls follow
    /// declaration order after the IDispatch slots, and late-bound calls use DispIds 4 to 6.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.Guid("7A0D05F2-F167-492A-86C4-042C8A1BDF5A"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    public interface IEpxMultiPartialPrintRenditionDisp
    {
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct(int lProductId);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveProduct(int lProductId);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct2([In] int lProductId, [In] int lNumCopiesToMake, [In] int lNumPRsForThisBOProd);
    }
    #endregion
}
