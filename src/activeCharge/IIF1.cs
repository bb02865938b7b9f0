/*
 * Declares the managed binding for the COM dual interface _PccNBSetup. Its Guid and member order
 * must match the type library, because calls bind through vtable slots in this order or through
 * the listed DispIds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("C5B74061-BF8E-4EE8-A87B-12B8A126D13C")]
	[ComImport]
	public interface _PccNBSetup
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809389)]
		bool Show([In][Out][Optional] ref short Modal);

		[DispId(1610809390)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ShowDebit([In][Out][Optional] ref short Modal);

		[DispId(1610809391)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Save();

		[DispId(1610809392)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Load();

		/// <summary>
		/// The DispId skips ahead of the previous member's, so it must be kept exactly as listed
		/// rather than renumbered.
		/// </summary>
		[DispId(1610809397)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object CreateNBExtFile();
	}
}
