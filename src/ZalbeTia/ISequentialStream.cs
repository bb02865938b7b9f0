/*
 * Declares the sequential read/write COM interface that IStream in this namespace extends. Its two
 * methods must stay first and in this order, because IStream repeats them for its first vtable
 * slots.
 */
namespace ZalbeTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    public interface ISequentialStream
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
    }
}
