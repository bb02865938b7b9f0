/*
 * Declares the managed view of a COM component for secure TCP connections: a client connection
 * class, a listening server class, a collection class, their event dispinterfaces, matching event
 * delegates and the option enums. No member has a managed body; each extern InternalCall method is
 * forwarded by the runtime to the COM object, either through an interface vtable or through
 * IDispatch by DispId. Calls go from managed code into the coclasses, and the component calls back
 * through the event dispinterfaces, whose handlers are wired through the delegates declared here.
 * The server's events pass the child SecureTcp they concern; the client's events pass none.
 */
namespace BelvaTec
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Creating this class with new makes the runtime instantiate the COM class identified by the
    /// Guid. ClassInterfaceType.None means no class interface is generated, so members are reached
    /// through the implemented interfaces.
    /// </summary>
    [DefaultMember("Item"), ClassInterface(ClassInterfaceType.None), Guid("FCCB2C0A-8305-11D3-B327-00C04F79563A"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport]
    public class SecureChildrenClass : ISecureChildren, SecureChildren, IEnumerable
    {
        /// <summary>
        /// DispId 0 together with DefaultMember("Item") makes this the default member, so a
        /// late-bound caller can index the object directly. UnmanagedType.Struct on an object
        /// parameter marshals the index as a VARIANT, so it goes through with whatever type the
        /// caller passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern SecureTcp Item([MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach work on the collection. FRestricted
        /// keeps it out of view for script clients.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Dual interface, callable through its vtable as well as through IDispatch. For a ComImport
    /// interface, vtable calls bind by declaration order, so methods must stay in the type
    /// library's order; adding, removing or reordering them shifts every later slot.
    /// </summary>
    [Guid("AB11D9E1-CE9A-11D3-912D-00105A17B608"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport]
    public interface ISecureTcp
    {
        /// <summary>
        /// A C# caller that omits RemotePort passes 0x1bb (443). LocalName and LocalPort have no
        /// DefaultParameterValue, so omitting them passes the type's default: null and 0.
        /// </summary>
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall)]
        void Connect([MarshalAs(UnmanagedType.BStr)] string RemoteName, [Optional, DefaultParameterValue(0x1bb)] int RemotePort, [MarshalAs(UnmanagedType.BStr), Optional] string LocalName, [Optional] int LocalPort);
        /// <summary>
        /// Data is a ref VARIANT with no Out flag, so changes made by the component are not
        /// marshaled back. Omitting LimitCount and Urgent passes 0 and false.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        int Send([MarshalAs(UnmanagedType.Struct)] ref object Data, [Optional] int LimitCount, [Optional] bool Urgent);
        /// <summary>
        /// In, Out on the ref VARIANT copies Data to the component and copies it back afterwards;
        /// received data comes back through Data, and the int is returned separately.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)]
        int Receive([MarshalAs(UnmanagedType.Struct), Out, In] ref object Data);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        int Fill([MarshalAs(UnmanagedType.Struct), In, Out] ref object Data);
        /// <summary>
        /// Only Data is marked In, Out; Token is a plain ref VARIANT.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)]
        int Search([MarshalAs(UnmanagedType.Struct), Out, In] ref object Data, [MarshalAs(UnmanagedType.Struct)] ref object Token);
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)]
        void Abort();
        /// <summary>
        /// Result is an optional in/out VARIANT filled by the component. The two bools and two
        /// prompt strings are optional; omitting them passes false and null.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        void Trace([MarshalAs(UnmanagedType.Struct), In, Out, Optional] ref object Result, [Optional] bool Send, [Optional] bool Receive, [MarshalAs(UnmanagedType.BStr), Optional] string SendPrompt, [MarshalAs(UnmanagedType.BStr), Optional] string ReceivePrompt);
        /// <summary>
        /// DispId -552 is the standard about-box id.
        /// </summary>
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall)]
        void About();
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearCertificate();
        /// <summary>
        /// Takes the same parameters as Trace, followed by two extra flags, DisplayIP and
        /// DisplayTime.
        /// </summary>
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall)]
        void RawTrace([MarshalAs(UnmanagedType.Struct), In, Out, Optional] ref object Result, [Optional] bool Send, [Optional] bool Receive, [MarshalAs(UnmanagedType.BStr), Optional] string SendPrompt, [MarshalAs(UnmanagedType.BStr), Optional] string ReceivePrompt, [Optional] bool DisplayIP, [Optional] bool DisplayTime);
    }
    /// <summary>
    /// Apart from usageAll and usageNone, each value is a distinct power of two, so usages combine
    /// with a bitwise OR. For example usageServerAuthentication | usageClientAuthentication is
    /// 0x100 | 0x200 = 0x300.
    /// </summary>
    [Guid("422FD1D0-C9DA-11D3-912D-00105A17B608")]
    public enum KeyUsageConstants
    {
        /// <summary>
        /// -1 has every bit set, so it contains each flag below it, and any test of the form (value
        /// &amp; flag) != 0 succeeds.
        /// </summary>
        usageAll = -1,
        usageNone = 0,
        usageCrlSign = 1,
        usageOfflineCrlSign = 2,
        usageCertSign = 4,
        usageKeyAgreement = 8,
        usageDataEncipherment = 0x10,
        usageKeyEncipherment = 0x20,
        usageNonRepudiation = 0x40,
        usageDigitalSignature = 0x80,
        usageServerAuthentication = 0x100,
        usageClientAuthentication = 0x200,
        usageCodeSigning = 0x400,
        usageEmailProtection = 0x800,
        usageIPSecEndSystem = 0x1000,
        usageIPSecTunnel = 0x2000,
        usageIPSecUser = 0x4000,
        usageTimeStampSigning = 0x8000
    }

    /// <summary>
    /// Licensed, creatable COM class. ComSourceInterfaces names _ISecureServerEvents as its
    /// outgoing event interface, and the runtime sinks it through a connection point when a handler
    /// is attached.
    /// </summary>
    [ComSourceInterfaces(typeof(_ISecureServerEvents)), ClassInterface(ClassInterfaceType.None), Guid("50079BC0-CF6C-11D3-912D-00105A17B608"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed), ComImport]
    public class SecureServerClass : ISecureServer, SecureServer, _ISecureServerEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void About();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Close();
        /// <summary>
        /// Every parameter is optional: omitting them passes 0 for LocalPort and Backlog and null
        /// for LocalAddress.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void Listen([Optional] int LocalPort, [MarshalAs(UnmanagedType.BStr), Optional] string LocalAddress, [Optional] int Backlog);
        /// <summary>
        /// FHidden only hides it in the type library. Managed callers can still call it, with the
        /// same parameter list as the client's RawTrace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void RawTrace([MarshalAs(UnmanagedType.Struct), In, Out, Optional] ref object Result, [Optional] bool Send, [Optional] bool Receive, [MarshalAs(UnmanagedType.BStr), Optional] string SendPrompt, [MarshalAs(UnmanagedType.BStr), Optional] string ReceivePrompt, [Optional] bool DisplayIP, [Optional] bool DisplayTime);
    }

    /// <summary>
    /// Coclass for the client connection. The DispIds here match those on ISecureTcp, so a change
    /// to one method's DispId must be made in both places to keep late-bound and interface calls
    /// reaching the same member.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed), Guid("AB11D9E2-CE9A-11D3-912D-00105A17B608"), ComSourceInterfaces(typeof(_ISecureTcpEvents)), ClassInterface(ClassInterfaceType.None), ComImport]
    public class SecureTcpClass : ISecureTcp, SecureTcp, _ISecureTcpEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        public virtual extern void Abort();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void About();
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearCertificate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern void Connect([MarshalAs(UnmanagedType.BStr)] string RemoteName, [Optional, DefaultParameterValue(0x1bb)] int RemotePort, [MarshalAs(UnmanagedType.BStr), Optional] string LocalName, [Optional] int LocalPort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)]
        public virtual extern void Close();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern int Fill([MarshalAs(UnmanagedType.Struct), In, Out] ref object Data);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
        public virtual extern int Receive([MarshalAs(UnmanagedType.Struct), Out, In] ref object Data);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        public virtual extern void RawTrace([MarshalAs(UnmanagedType.Struct), In, Out, Optional] ref object Result, [Optional] bool Send, [Optional] bool Receive, [MarshalAs(UnmanagedType.BStr), Optional] string SendPrompt, [MarshalAs(UnmanagedType.BStr), Optional] string ReceivePrompt, [Optional] bool DisplayIP, [Optional] bool DisplayTime);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)]
        public virtual extern int Search([MarshalAs(UnmanagedType.Struct), In, Out] ref object Data, [MarshalAs(UnmanagedType.Struct)] ref object Token);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
        public virtual extern int Send([MarshalAs(UnmanagedType.Struct)] ref object Data, [Optional] int LimitCount, [Optional] bool Urgent);
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Trace([MarshalAs(UnmanagedType.Struct), In, Out, Optional] ref object Result, [Optional] bool Send, [Optional] bool Receive, [MarshalAs(UnmanagedType.BStr), Optional] string SendPrompt, [MarshalAs(UnmanagedType.BStr), Optional] string ReceivePrompt);
    }

    /// <summary>
    /// Values 1 to 8 are separate bits, so relaxed checks can be combined; for example
    /// secureIgnoreDate | secureIgnoreUntrustedRoot gives 2 | 4 = 6. secureNormal (0) sets none of
    /// them.
    /// </summary>
    [Guid("60AD188D-8C01-4E5D-9C83-5A2AAF788709")]
    public enum SecurityConstants
    {
        secureNormal = 0,
        secureIgnoreCertificate = 1,
        secureIgnoreDate = 2,
        secureIgnoreUntrustedRoot = 4,
        secureIgnoreSignature = 8
    }

    /// <summary>
    /// Sequential states rather than flags, so compare them for equality and do not mask them.
    /// </summary>
    [Guid("599629D0-0520-11D2-AAA2-0020AFFAEFB4")]
    public enum StateConstants
    {
        tcpClosed = 0,
        tcpConnecting = 1,
        tcpConnected = 2,
        tcpClosing = 3
    }

    [Guid("67DB7750-C9CE-11D3-912D-00105A17B608")]
    public enum StoreLocationConstants
    {
        locationLocalMachine = 0,
        locationCurrentUser = 1,
        locationRemote = 2
    }

    /// <summary>
    /// Handler shape for the server's Authenticate event. The same parameters appear on
    /// _ISecureServerEvents.Authenticate, and the delegate and the method must stay identical for
    /// the event to bind.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISecureServerEvents_AuthenticateEventHandler([MarshalAs(UnmanagedType.Interface)] SecureTcp Child, [MarshalAs(UnmanagedType.Interface)] Certificate RemoteCertificate, bool TrustedRoot, bool ValidDate, bool ValidSignature, [In, Out] ref bool Valid);

    /// <summary>
    /// The Count event carries no arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISecureServerEvents_CountEventHandler();

    [ComVisible(false)]
    public delegate void _ISecureServerEvents_ErrorEventHandler([MarshalAs(UnmanagedType.Interface)] SecureTcp Child, ErrorConstants Number, [MarshalAs(UnmanagedType.BStr)] string Description);

    [ComVisible(false)]
    public delegate void _ISecureServerEvents_ReceiveEventHandler([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);

    [ComVisible(false)]
    public delegate void _ISecureServerEvents_SendEventHandler([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);

    [ComVisible(false)]
    public delegate void _ISecureServerEvents_StateEventHandler([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_AuthenticateEventHandler([MarshalAs(UnmanagedType.Interface)] Certificate RemoteCertificate, bool TrustedRoot, bool ValidDate, bool ValidSignature, [In, Out] ref bool Valid);

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_CertificateEventHandler();

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_ErrorEventHandler(ErrorConstants Number, [MarshalAs(UnmanagedType.BStr)] string Description);

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_ReceiveEventHandler();

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_SendEventHandler();

    [ComVisible(false)]
    public delegate void _ISecureTcpEvents_StateEventHandler();

    /// <summary>
    /// Pure IDispatch interface, so the component calls these methods by DispId and not by
    /// position. A handler method must keep its DispId and parameter types even if it is moved.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("5540F1E5-82FE-11D3-B327-00C04F79563A"), ComImport]
    public interface _ISecureServerEvents
    {
        /// <summary>
        /// Each server event except Count passes first the child SecureTcp that raised it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void Error([MarshalAs(UnmanagedType.Interface)] SecureTcp Child, ErrorConstants Number, [MarshalAs(UnmanagedType.BStr)] string Description);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Receive([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        void Send([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Count();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void State([MarshalAs(UnmanagedType.Interface)] SecureTcp Child);
        /// <summary>
        /// Valid is in/out: the value left in it by the handler is marshaled back to the component
        /// after the call. The three bools are passed in only.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Authenticate([MarshalAs(UnmanagedType.Interface)] SecureTcp Child, [MarshalAs(UnmanagedType.Interface)] Certificate RemoteCertificate, bool TrustedRoot, bool ValidDate, bool ValidSignature, [In, Out] ref bool Valid);
    }

    /// <summary>
    /// Client-side event dispinterface, bound by DispId. Its events carry no connection argument.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("AB11D9E0-CE9A-11D3-912D-00105A17B608"), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _ISecureTcpEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void Receive();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void State();
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Error(ErrorConstants Number, [MarshalAs(UnmanagedType.BStr)] string Description);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        void Send();
        /// <summary>
        /// The Certificate event takes no arguments.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Certificate();
        /// <summary>
        /// As with the server event, Valid is the one in/out parameter, and the handler's final
        /// value is returned to the component.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Authenticate([MarshalAs(UnmanagedType.Interface)] Certificate RemoteCertificate, bool TrustedRoot, bool ValidDate, bool ValidSignature, [In, Out] ref bool Valid);
    }

    /// <summary>
    /// Plain sequential choices, not bit flags, so only one protocol value is meant to be picked at
    /// a time.
    /// </summary>
    [Guid("790C3370-66E2-11D3-90F0-00105A17B608")]
    public enum ProtocolConstants
    {
        secureAuto = 0,
        secureSSL3 = 1,
        secureSSL2 = 2,
        securePCT = 3,
        secureTLS = 4,
        secureNone = 5
    }

    /// <summary>
    /// Sequential indices; each one selects a single entry, and they are not meant to be combined.
    /// </summary>
    [Guid("1C42C6BF-EACD-4121-A244-149F12D5FB81")]
    public enum ProviderConstants
    {
        providerBase = 0,
        providerSicrypt = 1,
        providerGemSafe = 2,
        providerBaseDSSDH = 3,
        providerBaseDSS = 4,
        providerDHSchannel = 5,
        providerEnhancedBase = 6,
        providerEnhancedDSSDH = 7,
        providerEnhancedRSAAES = 8,
        providerExchange = 9,
        providerRSASchannel = 10,
        providerStrong = 11,
        providerSchlumberger = 12
    }

    /// <summary>
    /// Three mutually exclusive values, with ptNone as 0, the default of an unset field.
    /// </summary>
    [Guid("DE7FB162-2E78-4337-8CE8-B5BFA8EFD9DD")]
    public enum ProxyTypeConstants
    {
        ptNone = 0,
        ptSocks4 = 1,
        ptSocks5 = 2
    }
}
