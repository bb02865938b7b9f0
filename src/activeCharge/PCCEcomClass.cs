/*
 * Wraps a creatable COM class: each extern method has no managed body, so the runtime forwards
 * every call to the COM object registered under this Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so callers reach these members through
    /// the two interfaces it implements.
    /// </summary>
    [Guid("A7471A83-0319-451B-9F8A-ED790793F4F8")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PCCEcomClass : _PCCEcom, PCCEcom
    {
        /// <summary>
        /// Modal is an optional by-reference argument, so the COM method can read it and write a
        /// new value back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809349)]
        public virtual extern bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Save();

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Load();

        [DispId(1610809352)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CreateEcomFile();
    }
}
