/*
 * Declares a COM interface for a listening SSL endpoint. It exposes the port, the protocol,
 * whether client certificates are used, and the name, store location, issuer and serial number
 * that pick the server certificate. Each property is a get_/set_ pair sharing a DispId. ServerCert
 * sets the four certificate fields in one call, and Listen starts listening, optionally on a new
 * port. The declaration order is the vtable order the component expects and must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BelvaTec;

namespace activeCharge
{
    [Guid("554537B9-BEB7-4B2D-BB97-B46F438F6B5E")]
    [TypeLibType(4304)]
    [ComImport]
    public interface _PccSSLIntegration
    {
        /// <summary>
        /// The getter and setter carry the same DispId, so through IDispatch they act as one Port
        /// property.
        /// </summary>
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_Port();

        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Port([In][Out] ref int value);

        [DispId(1745027077)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        ProtocolConstants get_Protocol();

        /// <summary>
        /// Setters take their value by reference with In and Out, so the component may change the
        /// caller's variable on return.
        /// </summary>
        [DispId(1745027077)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Protocol([In][Out] ref ProtocolConstants value);

        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_CertClients();

        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_CertClients([In][Out] ref bool value);

        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ServerCertStoreName();

        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ServerCertStoreName([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        /// <summary>
        /// The store location uses the StoreLocationConstants enum, which the caller must pass as a
        /// typed value, not as a raw integer.
        /// </summary>
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        StoreLocationConstants get_ServerCertStoreLoc();

        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ServerCertStoreLoc([In][Out] ref StoreLocationConstants value);

        [DispId(1745027073)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ServerCertIssuedBy();

        [DispId(1745027073)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ServerCertIssuedBy([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ServerCertSerial();

        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ServerCertSerial([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        /// <summary>
        /// All four arguments are by-reference and marshaled in both directions, so values changed
        /// by the component are copied back into the caller's variables.
        /// </summary>
        [DispId(1610809351)]
        void ServerCert([In][Out][MarshalAs(UnmanagedType.BStr)] ref string name, [In][Out] ref StoreLocationConstants Location, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string issuedby, [In][Out][MarshalAs(UnmanagedType.BStr)] ref string serialnumber);

        /// <summary>
        /// newPort is optional and defaults to 0; because it is by-reference, the default applies
        /// only when the argument is left out.
        /// </summary>
        [DispId(1610809356)]
        void Listen([In][Out][Optional][DefaultParameterValue(0)] ref int newPort);
    }
}
