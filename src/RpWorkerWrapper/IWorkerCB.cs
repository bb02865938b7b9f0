using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RpWorkerWrapper
{
	/// <summary>
	/// Worker Component uses this interface to talk to the server. It shall be implemented by RPWorkerWrapper.
	///
	/// NOTE: This interface MUST remain unchanged!
	/// </summary>
	[ComImport, Guid("DAE5313C-1FCC-4B78-90D8-E263F9F200B1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier()]
	public interface IWorkerCB
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void TaskComplete([In] int nOrderID, [In, MarshalAs(UnmanagedType.BStr)]  string bstrTaskName, [In] Boolean bSuccessful, [In] int reason, [In] bool bRecipeRefresh);
	}

	/// <summary>
	/// A new upgraded callback interface.
	/// It would actually be possible to continue using interface IWorkerCB with a new worker component
	/// implementation, but we have the opportunity to upgrade to the newer C# version of dealing with COM
	/// interfaces (using the TypeIdentifier attributes), and this needs a new interface
	/// IID. We include methods for both C# & C++ clients as far as possible.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("5C1AB60B-A93F-4FEB-8414-B0740122699A")]
	[TypeIdentifier()]
	public interface IWorkerCB2 : IWorkerCB
	{
		/* To support the new generic event from EPX */
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SendGenericStatusToEpxOrderStatus(
			[In] int nOrderID,
			[In] EpxGenericEventComponent eComponent,
			[In] EpxGenericEvents eEvent,
			[In, MarshalAs(UnmanagedType.Struct)] object varArrNames,
			[In, MarshalAs(UnmanagedType.Struct)] object varArrValues);
	}
}
