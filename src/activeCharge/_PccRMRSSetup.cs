/*
 * Declares a COM-imported setup interface with the same Show, Save and Load shape as the RBOC
 * setup interface but its own Guid and DispIds. CreateRMRSExtFile returns a VARIANT marshaled as
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [TypeLibType((short)4304)]
    [Guid("12210504-0B35-473D-BDE0-01DFCD8658C0")]
    [ComImport]
    public interface _PccRMRSSetup
    {
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();

        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();

        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateRMRSExtFile();
    }
}
