/*
 * Declares a managed proxy for the COM class identified by the GUID below, so creating it
 * activates the registered COM object and each extern member forwards to it. Besides Show, Save
 * and Load, it has CreateMELLExtFile returning a VARIANT as object, and a second dialog call.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("E2B97EB9-2B7C-4E0C-9BB6-636BA363C492"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class PccMELLSetupClass : _PccMELLSetup, PccMELLSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        public virtual extern bool Save();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateMELLExtFile();
        /// <summary>
        /// ShowGC follows Show's convention: Modal is an optional short passed by reference, and
        /// the bool result comes straight from the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        public virtual extern bool ShowGC([Optional, In, Out] ref short Modal);
    }
}
