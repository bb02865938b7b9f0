/*
 * Declares the dual COM server interface: Listen takes an optional local port, address and
 * backlog, Close stops the server, About shows an about box, and RawTrace is hidden.
 */
namespace BelvaTec
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(0x1040), Guid("50079bc1-cf6c-11d3-912d-00105a17b608")]
    public interface ISecureServer
    {
        /// <summary>
        /// DispId -552 is the standard about-box dispatch id, DISPID_ABOUTBOX.
        /// </summary>
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void About();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Listen([In, Optional, MarshalAs(UnmanagedType.I4)] int LocalPort, [In, Optional, MarshalAs(UnmanagedType.BStr)] string LocalAddress, [In, Optional, MarshalAs(UnmanagedType.I4)] int Backlog);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close();
        /// <summary>
        /// Result is marshaled as a VARIANT in and out, so the value the COM side writes replaces
        /// the caller's object. The bool flags cross as VARIANT_BOOL.
        /// </summary>
        [TypeLibFunc(0x40), DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RawTrace([In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object Result, [In, Optional, MarshalAs(UnmanagedType.VariantBool)] bool Send, [In, Optional, MarshalAs(UnmanagedType.VariantBool)] bool Receive, [Optional, In, MarshalAs(UnmanagedType.BStr)] string SendPrompt, [In, Optional, MarshalAs(UnmanagedType.BStr)] string ReceivePrompt, [In, Optional, MarshalAs(UnmanagedType.VariantBool)] bool DisplayIP, [In, Optional, MarshalAs(UnmanagedType.VariantBool)] bool DisplayTime);
    }
}
