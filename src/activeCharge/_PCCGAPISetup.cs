/*
 * Declares an imported COM interface exposing Load, Save and two Show variants, each forwarded by
 * the runtime to the COM object.
 */
namespace activeCharge { 
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	[Guid("B5EEE934-6444-46BE-8B81-784F4200F3FA")]
	[TypeLibType(((short)(4304)))]
	[ComImport()]
	public interface _PCCGAPISetup {
		
		[DispId(0x60030010)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Load();
		
		[DispId(0x60030011)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Save();
		
		/// <summary>
		/// Both arguments are optional and passed by reference, so the COM method can write back
		/// Modal and blnWizard; blnWizard defaults to false.
		/// </summary>
		[DispId(0x60030012)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Show([In] [Out] [Optional] ref short Modal, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool blnWizard);
		
		[DispId(0x60030013)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ShowAdvanced([In] [Out] [Optional] ref short Modal);
	}
}
