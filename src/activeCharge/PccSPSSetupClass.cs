/*
 * Wraps a COM object that holds connection settings, together with the calls that show, save and
 * load those settings. Each property is a get_/set_ pair sharing one DispId, which is how COM
 * pairs a property read with a property write. The setters take their value by ref, marshalled in
 * and out. Every member forwards to the COM object, and a failing HRESULT comes back as an
 * exception rather than as a false result.
 */
namespace activeCharge
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterface 0 is ClassInterfaceType.None and TypeLibType 2 is
    /// TypeLibTypeFlags.FCanCreate, the flag that marks the coclass as creatable with new.
    /// </summary>
    [ComImport, ClassInterface((short) 0), Guid("22670CC5-A97D-45A2-BC07-E5E79E4C7CC7"), TypeLibType((short) 2)]
    public class PccSPSSetupClass : _PccSPSSetup, PccSPSSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000c)]
        public virtual extern short get_Connect();
        [DispId(0x6803000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Connect([In, Out] ref short p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000b)]
        public virtual extern bool get_DialBackup();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000b)]
        public virtual extern void set_DialBackup([In, Out] ref bool p0);
        /// <summary>
        /// TimeOut, URL and Port all travel as BSTR strings, so the caller must format a numeric
        /// port or timeout as text before setting it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_TimeOut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803000a)]
        public virtual extern void set_TimeOut([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_URL();
        [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_URL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030008)]
        public virtual extern string get_Port();
        [DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Port([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Modal is an optional short passed by ref. Errors surface as exceptions, separately from
        /// the bool that Show returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030012)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030013)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030014)]
        public virtual extern bool Save();
        [DispId(0x60030015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        /// <summary>
        /// CreateSPSExtFile returns a VARIANT (UnmanagedType.Struct), so the caller must check the
        /// runtime type of the object it gets back before using it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CreateSPSExtFile();
    }
}
