/*
 * Binds a COM class with the same socket-style members as PccSSLTCPAuthClass: the Protocol, URL,
 * Port, TimeOut and UseParity properties, plus Send, ReadBuffer, OpenSocket, CloseSocket,
 * ClearReadBuffer and LostConnection. It has no SendSSLPacket or IsBufferedChar, and its
 * SendPacket takes only the input string. All calls go to the COM object by DispId, so members
 * that share a name with PccSSLTCPAuthClass are not thereby shown to behave the same.
 */
namespace activeCharge
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CLSID in the Guid differs from that of PccSSLTCPAuthClass, so the two wrappers create
    /// different COM objects even though many of their DispIds coincide.
    /// </summary>
    [ComImport, ClassInterface((short) 0), TypeLibType((short) 2), Guid("48DCCB4D-54B9-4821-A7F4-67D33E93369A")]
    public class PccSVSINetAuthClass : _PccSVSINetAuth, PccSVSINetAuth
    {
        /// <summary>
        /// Protocol uses the same SSLTCPTxnProtocolType as PccSSLTCPAuthClass, so one value type
        /// serves both wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000c)]
        public virtual extern SSLTCPTxnProtocolType get_Protocol();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000c)]
        public virtual extern void set_Protocol([In, Out] ref SSLTCPTxnProtocolType p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_URL();
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_URL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030008)]
        public virtual extern int get_Port();
        [DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Port([In, Out] ref int p0);
        [DispId(0x68030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_TimeOut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030006)]
        public virtual extern void set_TimeOut([In, Out] ref int p0);
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_UseParity();
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_UseParity([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000e)]
        public virtual extern bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);
        /// <summary>
        /// The default arguments match PccSSLTCPAuthClass.ReadBuffer (false, true, 1, 0). Each
        /// method here has its own DispId, which the runtime uses to route the call to the COM
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = (short) 0);
        [DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool OpenSocket();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030011)]
        public virtual extern bool CloseSocket([In, MarshalAs(UnmanagedType.BStr)] string strCloseMsg = "");
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string ClearReadBuffer();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030013)]
        public virtual extern bool LostConnection();
        /// <summary>
        /// SendPacket has no blnParity argument. Its DispId, 0x60030020, lies outside the
        /// 0x6003000e to 0x60030013 range used by this class's other methods.
        /// </summary>
        [DispId(0x60030020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SendPacket([In, MarshalAs(UnmanagedType.BStr)] string strInput);
    }
}
