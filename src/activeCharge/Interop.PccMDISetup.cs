/*
 * Lets managed code call a smaller COM dual interface with show, save, load and one Create method
 * that returns a VARIANT as an object. Declaration order fixes the vtable slots here as well.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;

    [ComImport]
    [System.Runtime.InteropServices.GuidAttribute("008E83BD-FC7A-4A03-840E-0D21D9378914")]
    [TypeLibType(4304)]
    public interface _PccMDISetup {
        [DispId(1610809350)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Show([In, Out, Optional] ref short Modal);
        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Save();
        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Load();
        [DispId(1610809353)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMDIExtFile();
    }
}
