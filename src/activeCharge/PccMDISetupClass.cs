/*
 * Declares a managed proxy for the COM class identified by the GUID below, so creating it
 * activates the registered COM object and each extern member forwards to it. It offers a dialog
 * (Show), Save and Load returning the COM bool, and CreateMDIExtFile returning a VARIANT as
 * object.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), Guid("13F98AEE-5D91-41DB-B570-42D72244C347"), ComImport]
    public class PccMDISetupClass : _PccMDISetup, PccMDISetup
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        public virtual extern bool Save();
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateMDIExtFile();
    }
}
