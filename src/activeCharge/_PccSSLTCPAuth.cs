/*
 * Declares a COM interface for a TCP or SSL transaction connection. It exposes protocol, URL,
 * port, timeout and parity settings, opens and closes a socket, sends text or packets, reads or
 * clears the receive buffer, and reports a lost connection. Settings are get_/set_ pairs that
 * share DispIds. The declaration order is the vtable layout and must stay as written.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("06C2C452-15AD-4032-874D-BDECD317F202")]
    [TypeLibType(4304)]
    [ComImport]
    public interface _PccSSLTCPAuth
    {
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

        [DispId(1610809358)]
        bool Send([In][MarshalAs(UnmanagedType.BStr)] string strMsg);

        /// <summary>
        /// The default parity value of true is compiled into each call site, so changing it here
        /// affects a caller only after that caller is recompiled.
        /// </summary>
        [DispId(1610809359)]
        bool SendPacket([In][MarshalAs(UnmanagedType.BStr)] string strInput, [In] bool blnParity = true);

        /// <summary>
        /// ByteArray is a by-reference System.Array and is marshaled as a SAFEARRAY by default, so
        /// the component may hand back a different array.
        /// </summary>
        [DispId(1610809360)]
        bool SendSSLPacket([In][MarshalAs(UnmanagedType.BStr)] string strInput, [In][Out] ref Array ByteArray);

        /// <summary>
        /// The defaults are non-blocking, parity removed, start position 1 and a byte count of 0.
        /// They are baked into callers just as SendPacket's are.
        /// </summary>
        [DispId(1610809361)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = 0);

        /// <summary>
        /// Here parity defaults to false, the opposite of the default in SendPacket.
        /// </summary>
        [DispId(1610809362)]
        bool IsBufferedChar([In][MarshalAs(UnmanagedType.BStr)] string strChar, [In] bool blnParity = false, [In] short intStartPos = 1);

        [DispId(1610809363)]
        bool OpenSocket();

        [DispId(1610809364)]
        bool CloseSocket([In][MarshalAs(UnmanagedType.BStr)] string strCloseMsg = "");

        [DispId(1610809365)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ClearReadBuffer();

        /// <summary>
        /// Returns a bool from the component; it takes no arguments and does not alter the socket
        /// itself on the managed side.
        /// </summary>
        [DispId(1610809366)]
        bool LostConnection();
    }
}
