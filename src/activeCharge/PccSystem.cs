/*
 * Imports a creatable native COM class that also acts as an event source. ComSourceInterfaces
 * names the outgoing interface, and implementing __PccSystem_Event lets managed handlers subscribe
 * through the runtime's connection-point bridge. Other members are extern calls forwarded to the
 * native object.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The ComSourceInterfaces string is a null-separated list ended by a double null. The named
    /// interface must resolve in this assembly for event wiring to work.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("A4E51787-BBDE-4219-BE3D-44A693BA5CB3"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("activeCharge.__PccSystem\0\0")]
    public class PccSystemClass : _PccSystem, PccSystem, __PccSystem_Event
    {
        [DispId(0x6003001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMerchNum();
        [DispId(0x60030020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DeleteUserFiles();
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Cancel();
        [DispId(0x60030022), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool PccSysExists();
        /// <summary>
        /// Asynchronous is optional and by ref: if omitted, a temporary false is sent. The VARIANT
        /// result must be type-checked by the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Send([In, Out, Optional] ref bool Asynchronous);
    }
}
