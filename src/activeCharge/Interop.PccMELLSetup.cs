/*
 * Lets managed code call a COM dual interface whose methods return VARIANT_BOOL as bool, plus one
 * VARIANT-returning Create method. Slot order follows declaration order.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;

    [ComImport]
    [System.Runtime.InteropServices.GuidAttribute("85D7FAA5-BBA0-4AD6-984E-84E4BE8C0554")]
    [TypeLibType(4304)]
    public interface _PccMELLSetup {
        [DispId(1610809349)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Show([In, Out, Optional] ref short Modal);
        [DispId(1610809350)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Save();
        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Load();
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMELLExtFile();
        /// <summary>
        /// ShowGC takes the last vtable slot, after CreateMELLExtFile.
        /// </summary>
        [DispId(1610809353)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ShowGC([In, Out, Optional] ref short Modal);
    }
}
