using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace RpWorkerWrapper
{
	/// <summary>
	/// 
	/// The server uses this interface to talk to the Worker Component.
	///
	/// NOTE: This interface MUST remain unchanged!
	/// </summary>
	[ComImport, Guid("C986F1B6-1CAA-42FB-94BA-2282FED6A81E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier()]
	public interface IWorkerComponent
	{
		/// <summary>
		/// 
		/// When the component is initialized, this function will be called with the appropriate initialization
		/// string currently, this will be a product name, but it can be expanded to more general things in the future
		/// </summary>
		/// <param name="bstrInitString"></param>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitComponent([In, MarshalAs(UnmanagedType.BStr)]  string bstrInitString);

		/// <summary>
		/// do a task and see if the work is done immediately (but possibly unsuccessful)
		/// if not, set the()  boolean to TRUE and the component is responsible for calling 
		/// completion routine when the work is done.
		/// This allows a single component to work efficiently on multiple tasks.
		/// </summary>
		/// <param name="nOrderID"></param>
		/// <param name="bstrTaskName"></param>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DoTask([In] int nOrderID,
			[In, MarshalAs(UnmanagedType.BStr)]  string bstrTaskName,
			out bool bWorkingAsync,
			out bool bSuccess,
			out int reason);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void QuitTask([In] int nOrderID,
			[In, MarshalAs(UnmanagedType.BStr)]  string bstrTaskName,
			[In] bool bStopImmediately);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void ChangeOrderPriority([In] int nOrderID, [In] int nNewPriority);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void NotifyTaskInfo([In] int nOrderID, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskInfo);

		/**
		* To customize work behavior of client components, server will provide an opportunity
		* to access socket communication in the worker wrapper module.
		*/
		[DispId(1610678277)]
		object WorkerWrapperCallback { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.IUnknown)] set; }
	}

	/// <summary>
	/// This interface is derived from the existing interface, and implemented by components that need
	/// the new upgraded callback interface therefore supports the updated C# method for implementing COM
	/// interfaces (using TypeIdentifier attributes).
	/// It is not necessary to derive from IWorkerComponent as well as from IWorkerComponent2 because
	/// the methods that need re-aligning happen to be just the ones that are different for the two
	/// interfaces.
	/// </summary>
	[ComImport, Guid("64448D1A-1831-45C2-8B96-6C2E478EC3A9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier()]
	public interface IWorkerComponent2 : IWorkerComponent
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void InitComponent([In,MarshalAs(UnmanagedType.BStr)] string bstrInitString);

		/// <summary>
		/// Do a task and see if the work is done immediately (but possibly unsuccessful)
		/// if not, set the boolean to true and the component is responsible for calling 
		/// completion routine when the work is done.
		/// This allows a single component to work efficiently on multiple tasks.
		///
		/// NOTE: This function is being changed from IWorkerComponent to allow the server to set a 
		/// specific priority when beginning the task, instead of retaining the priority of the order
		/// which may change with time.
		/// </summary>
		/// <param name="nOrderID"></param>
		/// <param name="bstrTaskName"></param>
		/// <param name="bWorkingAsync"></param>
		/// <param name="bSuccess"></param>
		/// <param name="reason"></param>
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void DoTask([In] int nOrderID, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName, out bool bWorkingAsync, out bool bSuccess, out int reason);

		[MethodImpl(MethodImplOptions.InternalCall)]
		new void QuitTask(
			[In] int nOrderID,
			[In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName,
			[In] bool bStopImmediately);

		[MethodImpl(MethodImplOptions.InternalCall)]
		new void ChangeOrderPriority([In] int nOrderID, [In] int nNewPriority);

		[MethodImpl(MethodImplOptions.InternalCall)]
		new void NotifyTaskInfo([In] int nOrderID, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskInfo);

		/**
		* To customize work behavior of client components, server will provide an opportunity
		* to access socket communication in the worker wrapper module.
		*/
		[DispId(1610678277)]
		new object WorkerWrapperCallback { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.IUnknown)] set; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		void DoTask2([In] int nOrderID, [In, MarshalAs(UnmanagedType.BStr)]  string bstrTaskName,
			[In] int nPriority, out bool bWorkingAsync, out bool bSuccess, out int reason);
	}
	

	[TypeIdentifier("2705ed38-55a2-47f0-aa62-7433879aeed6", "RpWorkerWrapper.EpxGenericEvents")]
	public enum EpxGenericEvents
  {
    EPX_GENERIC_EVENT_IDLE,
    EPX_GENERIC_EVENT_WRITING,
    EPX_GENERIC_EVENT_VERIFYING,
    EPX_GENERIC_EVENT_OPENING,
    EPX_GENERIC_EVENT_CLOSING,
    EPX_GENERIC_EVENT_WAITING_FOR_LOAD_MEDIA,
    EPX_GENERIC_EVENT_PREPARING_MEDIA,
    EPX_GENERIC_EVENT_UNLOADING_MEDIA,
    EPX_GENERIC_EVENT_JOB_STARTED,
    EPX_GENERIC_EVENT_FINALIZING_MEDIA,
    EPX_GENERIC_EVENT_PAGE_PRINTED,
    EPX_GENERIC_EVENT_PRINTER_ASSIGNED,
    EPX_GENERIC_EVENT_JOB_DONE,
    // events need to be notified to EPX, start from 100
    EPX_GENERIC_EVENT_PRODUCT_UPDATED = 100,
    EPX_GENERIC_EVENT_MAKE_IDLE_DONE = 110,
    EPX_GENERIC_EVENT_EXPORTORDERRENDITION_RENDERPROGRESS = 120,
    EPX_GENERIC_EVENT_ALARM_RAISED = 130,
    EPX_GENERIC_EVENT_AUTHORING_PROGRESS = 140,
	EPX_GENERIC_EVENT_CD_COMPLETED = 150,
	EPX_GENERIC_EVENT_GUS_PROGRESS = 160
  };


  [TypeIdentifier("2705ed38-55a2-47f0-aa62-7433879aeed6", "RpWorkerWrapper.EpxGenericEventComponent")]
  public enum EpxGenericEventComponent
  {
    EPX_GENERIC_EVENT_COMPONENT_CDAUTHORING,
    EPX_GENERIC_EVENT_COMPONENT_GUSMONITOR,
    EPX_GENERIC_EVENT_COMPONENT_PRINTGATEWORKER,
    EPX_GENERIC_EVENT_COMPONENT_PFW,
    EPX_GENERIC_EVENT_COMPONENT_CDORDERRENDITION,
		EPX_GENERIC_EVENT_COMPONENT_EXPORTORDERRENDITION,
		EPX_GENERIC_EVENT_COMPONENT_NETWORKOUTPUTORDERRENDITION,
		EPX_GENERIC_EVENT_COMPONENT_DVDPREPWORKER,
		EPX_GENERIC_EVENT_COMPONENT_DVDAUTHORING,
		EPX_GENERIC_EVENT_COMPONENT_PRINTORDERRENDITION,
		EPX_GENERIC_EVENT_COMPONENT_USBAUTHORING,
		EPX_GENERIC_EVENT_COMPONENT_DOCPRINTWORKER
	};
}
