/*
 * Exposes a creatable COM class with two parameterless extern methods, each returning a bool and
 * dispatched by the runtime to the registered COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("5A1240FA-2495-41B7-A7B6-75AA9CE8B4B7")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PCCEnCheckMSRClass : _PCCEnCheckMSR, PCCEnCheckMSR
    {
        /// <summary>
        /// The DispId lets late-bound callers invoke this member by number rather than by name.
        /// </summary>
        [DispId(1610809344)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool init_msr();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809345)]
        public virtual extern bool ReceiveData();
    }
}
