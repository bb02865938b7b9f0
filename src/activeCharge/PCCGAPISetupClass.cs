/*
 * Imports a creatable COM class whose four extern methods return bool and are carried out by the
 * COM object registered under this Guid. The runtime marshals each call, including any
 * by-reference arguments, across the COM boundary.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    [Guid("E45C184C-F7CF-4533-A20A-416CFB24C8BD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PCCGAPISetupClass : _PCCGAPISetup, PCCGAPISetup
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809360)]
        public virtual extern bool Load();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809361)]
        public virtual extern bool Save();

        /// <summary>
        /// Both arguments are optional and passed by reference, so the COM side can change them;
        /// blnWizard takes false when the caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809362)]
        public virtual extern bool Show([In][Out][Optional] ref short Modal, [In][Out][Optional][DefaultParameterValue(false)] ref bool blnWizard);

        /// <summary>
        /// Takes only the optional Modal argument and has no blnWizard flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1610809363)]
        public virtual extern bool ShowAdvanced([In][Out][Optional] ref short Modal);
    }
}
