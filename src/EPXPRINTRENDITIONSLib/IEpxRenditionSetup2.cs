/*
 * Extends IEpxRenditionSetup with AddProduct2, which adds a product together with two integer
 * counts. COM interop does not lay out inherited members in a derived ComImport interface's
 * vtable. The base members are therefore redeclared with new, in the base order, ahead of the
 * added method.
 */
using System;

namespace EPXPRINTRENDITIONSLib
{
    #region COM GUIDs (DO NOT MODIFY)
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport, System.Runtime.InteropServices.Guid("05652B9F-C0FB-4B64-AF11-38215DFC37F7"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEpxRenditionSetup2 : IEpxRenditionSetup
    {
        [DispId(1610678272)]
        new int OrderId { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void AddProduct(int lProductId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoveProduct(int lProductId);
        /// <summary>
        /// Must stay last so the redeclared base members keep their slot positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProduct2([In] int lProductId, [In] int lNumCopiesToMake, [In] int lNumPRsForThisBOProd);
    }
    #endregion
}
