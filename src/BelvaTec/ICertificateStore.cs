/*
 * Declares the dual COM interface behind the certificate store. Through it, callers find a
 * certificate by name, location, issuer and serial number, create or delete one, load one from a
 * file with an optional password, and refresh the store.
 */
namespace BelvaTec
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType(0x1040) combines FDual and FDispatchable, and with no InterfaceType attribute
    /// the interface binds as dual. Member order here therefore fixes the vtable slots, and
    /// reordering or inserting members would send calls to the wrong native method.
    /// </summary>
    [ComImport, TypeLibType(0x1040), Guid("93d50103-c927-11d3-912c-00105a17b608")]
    public interface ICertificateStore
    {
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Refresh();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        Certificate Find([MarshalAs(UnmanagedType.BStr)] string Name, StoreLocationConstants Location, [MarshalAs(UnmanagedType.BStr)] string IssuedBy, [MarshalAs(UnmanagedType.BStr)] string SerialNumber);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
        Certificate CreateCert([MarshalAs(UnmanagedType.BStr)] string Name, KeyUsageConstants Usage, [Optional, MarshalAs(UnmanagedType.Interface)] Certificate CACertificate, [Optional] int Lifetime, [Optional] bool UseSignatureKey, [Optional] ProviderConstants Provider);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeleteCert([MarshalAs(UnmanagedType.Interface)] Certificate Cert);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Load([MarshalAs(UnmanagedType.BStr)] string CertFileName, [Optional, MarshalAs(UnmanagedType.BStr)] string Password);
    }
}
