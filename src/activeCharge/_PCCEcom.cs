/*
 * Declares an imported COM interface; the runtime forwards Show, Save, Load and CreateEcomFile to
 * the underlying COM object by their DispId values.
 */
namespace activeCharge { 
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	[Guid("E9CD3522-4B96-43BD-844A-744C74573DE8")]
	[TypeLibType(((short)(4304)))]
	[ComImport()]
	public interface _PCCEcom {
		
		/// <summary>
		/// Modal is optional and passed by reference, so the COM method may write a new value back
		/// to the caller.
		/// </summary>
		[DispId(0x60030005)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Show([In] [Out] [Optional] ref short Modal);
		
		[DispId(0x60030006)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Save();
		
		[DispId(0x60030007)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Load();
		
		[DispId(0x60030008)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void CreateEcomFile();
	}
}
