/*
 * Declares a COM dispatch event reporting that products of one type finished for an order.
 */
namespace EPXORDERSTATUSLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("986CEA27-F563-4626-9387-FB73F5936CDD"), TypeLibType((short) 0x1000), InterfaceType((short) 2), ComImport]
    public interface _IEpxProductStatusEvents
    {
        /// <summary>
        /// Unsuccessful products are the difference of the two counts, e.g. 5 total and 3
        /// successful leaves 2; the type marshals as a BSTR.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductsCompleted([In] int orderid, [MarshalAs(UnmanagedType.BStr), In] string bstrProductType, [In] int nTotalProducts, [In] int nSuccessfullyCompletedProducts);
    }
}
