/*
 * Declares an imported COM interface whose two methods, init_msr and ReceiveData, run in the COM
 * object and report their outcome as a bool.
 */
namespace activeCharge { 
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	[Guid("D3C793F4-CDB1-4292-9C7C-19E4C014AAB2")]
	[TypeLibType(((short)(4304)))]
	[ComImport()]
	public interface _PCCEnCheckMSR {
		
		[DispId(0x60030000)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool init_msr();
		
		[DispId(0x60030001)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ReceiveData();
	}
}
