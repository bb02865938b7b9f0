/*
 * Binds a COM class that holds the settings for an SSL listener: the port, the protocol, whether
 * clients need certificates, and the server certificate's store name, location, issuer and serial
 * number. Each setting is a get_/set_ pair on one DispId, and ServerCert passes the four
 * certificate values in a single call. Every member forwards to the COM object; nothing is checked
 * or stored in managed code.
 */
namespace activeCharge
{
    using BelvaTec;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface((short) 0), Guid("4B74D451-629E-41A7-B980-DB0E31C3F12F"), TypeLibType((short) 2)]
    public class PccSSLIntegrationClass : _PccSSLIntegration, PccSSLIntegration
    {
        /// <summary>
        /// Port is an int here, unlike the string Port of PccSPSSetupClass. The setter passes it by
        /// ref, so the value is marshalled back to the caller after the call.
        /// </summary>
        [DispId(0x68030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_Port();
        [DispId(0x68030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Port([In, Out] ref int p0);
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern ProtocolConstants get_Protocol();
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Protocol([In, Out] ref ProtocolConstants p0);
        /// <summary>
        /// Bool values cross the boundary as VARIANT_BOOL, the default for COM interop methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030004)]
        public virtual extern bool get_CertClients();
        [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_CertClients([In, Out] ref bool p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ServerCertStoreName();
        [DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_ServerCertStoreName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The certificate properties use DispIds 0x68030000 to 0x68030003. Each is read and
        /// written on its own, either as a BSTR string or as a StoreLocationConstants value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ServerCertSerial();
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_ServerCertSerial([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern StoreLocationConstants get_ServerCertStoreLoc();
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_ServerCertStoreLoc([In, Out] ref StoreLocationConstants p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ServerCertIssuedBy();
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_ServerCertIssuedBy([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// ServerCert takes the name, location, issuer and serial together. Each is passed by ref
        /// and marshalled both ways, so any of the caller's four variables may hold a different
        /// value after the call returns.
        /// </summary>
        [DispId(0x60030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ServerCert([In, Out, MarshalAs(UnmanagedType.BStr)] ref string name, [In, Out] ref StoreLocationConstants Location, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string issuedby, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string serialnumber);
        /// <summary>
        /// newPort is optional, defaults to 0 and is passed by ref in and out. The wrapper gives 0
        /// no meaning of its own and forwards whatever value it receives.
        /// </summary>
        [DispId(0x6003000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Listen([Out, Optional, In, DefaultParameterValue(0)] ref int newPort);
    }
}
