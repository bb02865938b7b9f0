/*
 * Declares a COM dual interface through which managed code adds or removes products by id, sets an
 * order id and gets a preview chain object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    /// <summary>
    /// ComImport with this GUID binds the interface to the native COM server's identifier, so every
    /// call is forwarded to that object.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.Guid("75BB1320-F714-4CD9-B68B-C8F6F5A80DBA"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxPrintOrderRendition
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct(int lProductId);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveProduct(int lProductId);

        [DispId(3)]
        int OrderId { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The result comes back as a bare IUnknown, so callers must cast it to the interface they
        /// need.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetPreviewChain();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct2(int lProductId, int lNumCopiesToMake, int lNumPRsForThisBOProd);
    }
    #endregion
}
