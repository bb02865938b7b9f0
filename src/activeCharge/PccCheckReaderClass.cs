/*
 * Wraps a creatable COM class for a check reader, again made only of extern stubs that the runtime
 * forwards to the COM object. Baud, Device and DataWaiting are read-write properties. OpenPort,
 * ClosePort and Initialize each report their outcome as a bool. StartCheckReader returns a
 * VARIANT, and CreateCheckReaderFile returns nothing.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No ComSourceInterfaces attribute appears here, so this class exposes no COM events to
    /// managed handlers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("8CAF82FB-31F8-4533-BEE6-6E7C2508BCBA")]
    public class PccCheckReaderClass : _PccCheckReader, PccCheckReader
    {
        /// <summary>
        /// DataWaiting is a Boolean property under DispId 0x6803000f. Its setter takes the value by
        /// reference, so the COM side may write back to the caller's variable.
        /// </summary>
        [SpecialName, DispId(0x6803000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_DataWaiting();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803000f)]
        public virtual extern void set_DataWaiting([In, Out] ref bool p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803000a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_Baud();
        /// <summary>
        /// Device is typed as CheckReaderDevice rather than as a string. Its getter and setter
        /// share DispId 0x68030009 even though the Baud setter is declared between them.
        /// </summary>
        [SpecialName, DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern CheckReaderDevice get_Device();
        [SpecialName, DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Baud([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030009), SpecialName]
        public virtual extern void set_Device([In, Out] ref CheckReaderDevice p0);
        /// <summary>
        /// The port calls return bool instead of throwing, so callers must check the result
        /// themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030010)]
        public virtual extern bool OpenPort();
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ClosePort();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030012)]
        public virtual extern bool Initialize();
        /// <summary>
        /// The VARIANT result arrives as a boxed object or null and needs a cast before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030013)]
        public virtual extern object StartCheckReader();
        [DispId(0x60030014), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateCheckReaderFile();
    }
}
