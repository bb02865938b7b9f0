/*
 * Defines the dual COM interface behind the stream object, listed in vtable slot order. Its
 * visible members move data through VARIANT buffers or BSTR strings with an optional count. Its
 * hidden members take a byte reference plus an explicit length, work on a named file, or report
 * size and lock state. DartStreamClass declares the same members with the same DispIds.
 */
namespace BelvaTec
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With TypeLibType(0x1040) and no InterfaceType attribute, the interface binds as dual, so
    /// member order fixes the vtable slot each call uses. Inserting or moving a member shifts every
    /// slot after it and breaks those calls.
    /// </summary>
    [ComImport, Guid("0c1f87ad-ae62-11d3-911c-00105a17b608"), TypeLibType(0x1040)]
    public interface IDartStream
    {
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, in both directions because Buffer
        /// is by reference. Count crosses as a 32-bit integer.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Read([MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In, MarshalAs(UnmanagedType.I4), Optional] int Count);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        int Write([In, MarshalAs(UnmanagedType.Struct)] object Buffer, [In, MarshalAs(UnmanagedType.I4), Optional] int Count);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void Clear();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)][return: MarshalAs(UnmanagedType.BStr)]
        string ReadString([In, MarshalAs(UnmanagedType.I4), Optional] int Count);
        /// <summary>
        /// The result comes back as a VARIANT, so its runtime type is whatever the COM side stores,
        /// and callers must test it before casting.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)]
        object ReadBytes([In, MarshalAs(UnmanagedType.I4), Optional] int Count);
        /// <summary>
        /// Each hidden byte method receives a reference to one byte, which the marshaler turns into
        /// that byte's address. lbufferlength says how many bytes the native side may use from
        /// there, so pass ref buffer[offset] with a length no larger than buffer.Length minus
        /// offset.
        /// </summary>
        [TypeLibFunc(0x40), DispId(0x61), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SyncWrite([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength);
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x62)]
        void AsyncRead([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength, [In, MarshalAs(UnmanagedType.Interface)] ref DartStream Handle);
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x63)]
        void AsyncWrite([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength);
        [TypeLibFunc(0x40), DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MemoryRead([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength);
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
        void MemoryWrite([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength);
        /// <summary>
        /// Wait crosses as VARIANT_BOOL. Because [In] is the only direction set on the by-reference
        /// Handle, marshaling covers just the inbound call.
        /// </summary>
        [TypeLibFunc(0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CRead([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength, [In, MarshalAs(UnmanagedType.Interface)] ref DartStream Handle, [In, Optional, MarshalAs(UnmanagedType.VariantBool)] bool Wait);
        [TypeLibFunc(0x40), DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CWrite([In] ref byte pcbuffer, [In, MarshalAs(UnmanagedType.I4)] int lbufferlength);
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)]
        void put_FileNameEx([In, MarshalAs(UnmanagedType.BStr)] string newVal);
        [TypeLibFunc(0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int get_SizeEx();
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6d)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(110), TypeLibFunc(0x40)]
        void Close();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6f), TypeLibFunc(0x40)]
        void OpenExisting();
        [TypeLibFunc(0x40), DispId(0x70), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_Locked();
    }
}
