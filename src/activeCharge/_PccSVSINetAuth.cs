/*
 * Declares a COM interface for a network transaction connection with the same settings as
 * _PccSSLTCPAuth: protocol, URL, port, timeout and parity, under the same property DispIds. It
 * also has a similar socket, send, read, clear and lost-connection method set. The method DispIds
 * differ from that interface, so late-bound calls must go through the right one. The declaration
 * order is the vtable order, so members must not be moved or inserted between others.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("8A3A6F94-2ABD-4778-B110-7D4A9568896B")]
    [ComImport]
    [TypeLibType(4304)]
    public interface _PccSVSINetAuth
    {
        /// <summary>
        /// The property DispIds match those of _PccSSLTCPAuth, but the interface GUID differs, so
        /// an object of one cannot be cast to the other.
        /// </summary>
        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        SSLTCPTxnProtocolType get_Protocol();

        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Protocol([In][Out] ref SSLTCPTxnProtocolType value);

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_URL();

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_URL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_Port();

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Port([In][Out] ref int value);

        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_TimeOut();

        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TimeOut([In][Out] ref int value);

        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_UseParity();

        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_UseParity([In][Out] ref bool value);

        /// <summary>
        /// Send uses DispId 1610809358 here too, but ReadBuffer, OpenSocket and the methods after
        /// it shift to lower IDs than in _PccSSLTCPAuth.
        /// </summary>
        [DispId(1610809358)]
        bool Send([In][MarshalAs(UnmanagedType.BStr)] string strMsg);

        /// <summary>
        /// The defaults are non-blocking, parity removed, start position 1 and count 0, and they
        /// are compiled into each call site.
        /// </summary>
        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = 0);

        [DispId(1610809360)]
        bool OpenSocket();

        [DispId(1610809361)]
        bool CloseSocket([In][MarshalAs(UnmanagedType.BStr)] string strCloseMsg = "");

        [DispId(1610809362)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ClearReadBuffer();

        [DispId(1610809363)]
        bool LostConnection();

        /// <summary>
        /// SendPacket comes last and takes only the input string, with no parity flag, so calls
        /// written for _PccSSLTCPAuth that pass parity will not compile against it.
        /// </summary>
        [DispId(1610809376)]
        bool SendPacket([In][MarshalAs(UnmanagedType.BStr)] string strInput);
    }
}
