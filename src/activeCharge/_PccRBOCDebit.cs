/*
 * Declares a COM-imported interface for a debit object that resets, initializes and opens a port,
 * exchanges messages with a pad, and reports errors as a numeric code and a text description.
 * Message and response strings pass by reference as BSTRs, so the object fills the caller's Resp
 * variable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [TypeLibType((short)4304)]
    [Guid("4296811A-5279-4CCF-A150-25586707A06D")]
    [ComImport]
    public interface _PccRBOCDebit
    {
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetErrorCode();

        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Reset();

        /// <summary>
        /// Initialize returns a VARIANT as object rather than a bool, so its result must be checked
        /// by type before use.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Initialize();

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool OpenPort();

        /// <summary>
        /// Resp is filled by the object through the reference; Msg may also be changed on return.
        /// </summary>
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SendToPosPad(
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Msg,
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string Resp);

        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetTransMsg([In][Out][MarshalAs(UnmanagedType.BStr)] ref string Resp);

        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short PinPadComLoc();
    }
}
