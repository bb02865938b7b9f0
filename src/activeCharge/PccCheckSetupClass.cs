/*
 * Wraps a COM setup class whose calls all run in the COM object. Show takes an optional mode and
 * returns bool. Save and Load each return bool, and the two Create methods return nothing.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FPreDeclId and FAppObject are type-library flags for a predeclared application object. In
    /// managed code, instances are still obtained through new because FCanCreate is also set.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FPreDeclId | TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FAppObject), Guid("BABC5159-2A70-4CDE-9C32-ABFDADFC09DF"), ClassInterface(ClassInterfaceType.None)]
    public class PccCheckSetupClass : _PccCheckSetup, PccCheckSetup
    {
        /// <summary>
        /// If Modal is omitted, it takes default(short), which is 0. It is passed by reference, so
        /// the COM side may change the caller's value.
        /// </summary>
        [DispId(0x6003000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000c)]
        public virtual extern bool Save();
        [DispId(0x6003000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load();
        /// <summary>
        /// Both file-creation calls return void, so no success flag reaches managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000e)]
        public virtual extern void CreateCheckFile();
        [DispId(0x6003000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CreateChkExtFile();
    }
}
