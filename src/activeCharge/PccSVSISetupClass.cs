/*
 * Lets managed code create and drive a native COM setup component through an imported class with
 * no managed bodies. Every member is extern, so the runtime hands each call to the native object
 * through interop, and any state shared between calls lives in that native instance.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with ClassInterfaceType.None means `new` creates the registered COM object, and
    /// its members are reached only through the two implemented interfaces. The Guid must match the
    /// registered class.
    /// </summary>
    [Guid("4FA3DF2C-DC86-4D30-A2E4-EF592CB00481"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccSVSISetupClass : _PccSVSISetup, PccSVSISetup
    {
        /// <summary>
        /// Modal is passed by reference, so the native side may overwrite the caller's variable.
        /// </summary>
        [DispId(0x6003001c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short Show([In, Out, Optional] ref short Modal);
        [DispId(0x6003001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateSVSIAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001e)]
        public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save();
        [DispId(0x60030022), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        [DispId(0x60030025), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool LoadTCPIPSettings();
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object SaveTCPIPSettings();
    }
}
