/*
 * Declares a dual COM interface for adding and removing products by id, adding a product with two
 * integer counts, and fetching a preview chain as a raw IUnknown. Declaration order sets the
 * vtable slots after IDispatch's, so reordering members changes which native method runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    [ComImport, System.Runtime.InteropServices.Guid("0E2AF713-2E87-4BF1-8175-52B6847BEEDC"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxPrintRendition
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct(int lProductId);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveProduct(int lProductId);

        /// <summary>
        /// The returned object is an untyped runtime callable wrapper. Casting it to a concrete
        /// interface issues QueryInterface, and an unsupported interface throws
        /// InvalidCastException.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetPreviewChain();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct2(int lProductId, int lNumCopiesToMake, int lNumPRsForThisBOProd);
    }
    #endregion
}
