/*
 * Wraps a creatable COM stream object for .NET code. Its visible members read and write through
 * VARIANT buffers and BSTR strings, each with an optional count. Its hidden members take a byte
 * reference plus a length, open and close a named file, and report size and lock state. The
 * runtime forwards each call to the IDartStream member with the same DispId, so the class carries
 * no logic of its own.
 */
namespace BelvaTec
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType(2) is TypeLibTypeFlags.FCanCreate, which lets the class be constructed with new.
    /// ClassInterfaceType.None leaves the implemented interfaces as the only route for late-bound
    /// callers.
    /// </summary>
    [ComImport, Guid("0c1f87ae-ae62-11d3-911c-00105a17b608"), ClassInterface(ClassInterfaceType.None), TypeLibType(2)]
    public class DartStreamClass : IDartStream, DartStream
    {
        /// <summary>
        /// Buffer is passed by reference as a VARIANT, so the value the COM side writes replaces
        /// the caller's object. Count may be omitted.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Read([MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In, Optional] int Count);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Write([In, MarshalAs(UnmanagedType.Struct)] object Buffer, [In, Optional] int Count);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Clear();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ReadString([In, Optional] int Count);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ReadBytes([In, Optional] int Count);
        /// <summary>
        /// TypeLibFunc(0x40) is TypeLibFuncFlags.FHidden: members marked with it are hidden from
        /// type library browsers but remain callable. Passing ref to an array element gives the
        /// native side that element's address, and lbufferlength says how many bytes follow. For
        /// example, with a 100-byte array and ref buf[40], the length must be at most 60.
        /// </summary>
        [DispId(0x61), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SyncWrite([In] ref byte pcbuffer, [In] int lbufferlength);
        [TypeLibFunc(0x40), DispId(0x62), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AsyncRead([In] ref byte pcbuffer, [In] int lbufferlength, [In, MarshalAs(UnmanagedType.Interface)] ref DartStream Handle);
        [TypeLibFunc(0x40), DispId(0x63), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AsyncWrite([In] ref byte pcbuffer, [In] int lbufferlength);
        [TypeLibFunc(0x40), DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void MemoryRead([In] ref byte pcbuffer, [In] int lbufferlength);
        [TypeLibFunc(0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void MemoryWrite([In] ref byte pcbuffer, [In] int lbufferlength);
        [DispId(0x66), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CRead([In] ref byte pcbuffer, [In] int lbufferlength, [In, MarshalAs(UnmanagedType.Interface)] ref DartStream Handle, [In, Optional] bool Wait);
        [TypeLibFunc(0x40), DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CWrite([In] ref byte pcbuffer, [In] int lbufferlength);
        /// <summary>
        /// The FileNameEx setter and SizeEx getter are plain methods rather than a property, so
        /// callers invoke put_FileNameEx and get_SizeEx directly.
        /// </summary>
        [TypeLibFunc(0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void put_FileNameEx([In, MarshalAs(UnmanagedType.BStr)] string newVal);
        [TypeLibFunc(0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_SizeEx();
        [TypeLibFunc(0x40), DispId(0x6d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Open([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [TypeLibFunc(0x40), DispId(110), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Close();
        [DispId(0x6f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OpenExisting();
        [DispId(0x70), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_Locked();
    }
}
