/*
 * Declares a COM-imported setup interface whose Show, Save and Load return booleans and whose
 * file-creating method returns a VARIANT as object. Member order must match the COM vtable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [TypeLibType((short)4304)]
    [Guid("2AB312F6-3BDF-40E1-B90D-8421A8D5EE1C")]
    [ComImport]
    public interface _PccRBOCSetup
    {
        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);

        [DispId(1610809364)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();

        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();

        [DispId(1610809366)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateRBOCExtFile();
    }
}
