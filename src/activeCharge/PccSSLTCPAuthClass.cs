/*
 * Binds a COM class that sends and reads messages over a socket connection, configured through its
 * Protocol, URL, Port, TimeOut and UseParity properties. Setters take values by ref in and out,
 * strings travel as BSTR, and every method forwards straight to the COM object by DispId. The
 * class enforces no order among OpenSocket, the send methods, ReadBuffer and CloseSocket. Failures
 * reported through an HRESULT arrive as exceptions, separately from the bool results.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Creating this class needs the CLSID in the Guid attribute to be registered on the machine;
    /// otherwise new throws a COMException.
    /// </summary>
    [ComImport, Guid("74AADF60-534A-4772-9032-4AF5A59C847E"), TypeLibType((short) 2), ClassInterface((short) 0)]
    public class PccSSLTCPAuthClass : _PccSSLTCPAuth, PccSSLTCPAuth
    {
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern SSLTCPTxnProtocolType get_Protocol();
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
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
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030006)]
        public virtual extern int get_TimeOut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030006)]
        public virtual extern void set_TimeOut([In, Out] ref int p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030002)]
        public virtual extern bool get_UseParity();
        [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_UseParity([In, Out] ref bool p0);
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);
        /// <summary>
        /// blnParity defaults to true, so SendPacket(text) requests parity. Send, by contrast,
        /// takes no parity argument at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000f)]
        public virtual extern bool SendPacket([In, MarshalAs(UnmanagedType.BStr)] string strInput, [In] bool blnParity = true);
        /// <summary>
        /// ByteArray is passed by ref in both directions, so the component can hand back a
        /// different array from the one passed in.
        /// </summary>
        [DispId(0x60030010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SendSSLPacket([In, MarshalAs(UnmanagedType.BStr)] string strInput, [Out, In] ref Array ByteArray);
        /// <summary>
        /// Called with no arguments, ReadBuffer receives (false, true, 1, 0): non-blocking, parity
        /// removal on, start position 1 and intNumBytes 0. Because the position and count are
        /// shorts, they cannot exceed 32767.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030011)]
        public virtual extern string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = (short) 0);
        /// <summary>
        /// The defaults here differ from ReadBuffer: blnParity is false, while the start position
        /// is the same value of 1.
        /// </summary>
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsBufferedChar([In, MarshalAs(UnmanagedType.BStr)] string strChar, [In] bool blnParity = false, [In] short intStartPos = 1);
        [DispId(0x60030013), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool OpenSocket();
        /// <summary>
        /// strCloseMsg may be omitted, and the call still reports its outcome as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030014)]
        public virtual extern bool CloseSocket([In, MarshalAs(UnmanagedType.BStr)] string strCloseMsg = "");
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string ClearReadBuffer();
        [DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool LostConnection();
    }
}
