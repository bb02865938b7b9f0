/*
 * Declares a COM-imported setup component, so .NET code can call into a COM object created from
 * the class GUID. It offers a dialog, Save and Load, and one method that returns a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8172A627-6D40-4506-AC49-85AD35E904AB")]
    public class PccMappSetupClass : _PccMappSetup, PccMappSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Save();

        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();

        /// <summary>
        /// The result is marshalled as a VARIANT, so callers get an object whose runtime type they
        /// must check.
        /// </summary>
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateMAPExtFile();
    }
}
