/*
 * Provides COM interop declarations for an order-status service. EpxOrderStatusCollectionClass and
 * EpxTaskInfoCollectionClass are imported COM classes whose members run in the server, the IEpx
 * interfaces give their call layout, and the two enums name the integer codes that generic status
 * events carry. The three sink helper classes sit on the receiving side of events: each implements
 * one outgoing interface, and when the server calls an On method it forwards the arguments to the
 * delegate stored in the matching public field, dropping the call if none is set. The order
 * collection lists all three interfaces as event sources and declares events for the generic and
 * order notifications.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EPXORDERSTATUSLib
{
	/// <summary>
	/// A sink for _IEpxOrderStatusCollectionEvents whose whole state is its public fields. Its
	/// constructor is internal, so only code in this assembly can create one.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IEpxOrderStatusCollectionEvents_SinkHelper : _IEpxOrderStatusCollectionEvents
	{
		/// <summary>
		/// Each delegate field is read by exactly one On method. Storing a multicast delegate makes
		/// that method call every handler in order, and an exception from one handler stops the
		/// rest and propagates to the caller of the On method.
		/// </summary>
		public _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler m_OnNewOrderDelegate;

		public _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler m_OnOrderUpdatedDelegate;

		public _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler m_OnOrderDeletedDelegate;

		/// <summary>
		/// Set to 0 by the constructor and not changed anywhere in this class; it is public so code
		/// holding the sink can keep a value with it.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Passes the order id straight through; with no delegate stored, the notification is
		/// dropped without any error.
		/// </summary>
		public void OnNewOrder(int nOrderId)
		{
			if (m_OnNewOrderDelegate != null)
			{
				m_OnNewOrderDelegate(nOrderId);
				return;
			}
		}

		public void OnOrderUpdated(int nOrderId)
		{
			if (m_OnOrderUpdatedDelegate != null)
			{
				m_OnOrderUpdatedDelegate(nOrderId);
				return;
			}
		}

		public void OnOrderDeleted(int nOrderId)
		{
			if (m_OnOrderDeletedDelegate != null)
			{
				m_OnOrderDeletedDelegate(nOrderId);
				return;
			}
		}

		/// <summary>
		/// Sets every field to its default explicitly, so a new sink forwards nothing until a
		/// delegate is assigned.
		/// </summary>
		internal _IEpxOrderStatusCollectionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnNewOrderDelegate = null;
			m_OnOrderUpdatedDelegate = null;
			m_OnOrderDeletedDelegate = null;
		}
	}
	/// <summary>
	/// Same pattern for _IEpxProductStatusEvents with a single delegate; OnProductsCompleted passes
	/// its four values on in the order received, with hr as a plain int.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IEpxProductStatusEvents_SinkHelper : _IEpxProductStatusEvents
	{
		public _IEpxProductStatusEvents_OnProductsCompletedEventHandler m_OnProductsCompletedDelegate;

		public int m_dwCookie;

		public void OnProductsCompleted(int Id, string Name, int Id2, int hr)
		{
			if (m_OnProductsCompletedDelegate != null)
			{
				m_OnProductsCompletedDelegate(Id, Name, Id2, hr);
				return;
			}
		}

		internal _IEpxProductStatusEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnProductsCompletedDelegate = null;
		}
	}
	/// <summary>
	/// Same pattern for _IEpxGenericStatusEvents. The two object arguments arrive as VARIANTs
	/// converted by the marshaller and are passed on unchanged, so the handler must check their
	/// runtime types.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IEpxGenericStatusEvents_SinkHelper : _IEpxGenericStatusEvents
	{
		public _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler m_OnGenericStatusEventDelegate;

		public int m_dwCookie;

		public void OnGenericStatusEvent(int OrderId, EpxGenericEventComponent eComponent, EpxGenericEvents eEvent, object varArrNames, object varArrValues)
		{
			if (m_OnGenericStatusEventDelegate != null)
			{
				m_OnGenericStatusEventDelegate(OrderId, eComponent, eEvent, varArrNames, varArrValues);
				return;
			}
		}

		internal _IEpxGenericStatusEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnGenericStatusEventDelegate = null;
		}
	}
	/// <summary>
	/// Values follow declaration order from 0: CDAUTHORING is 0, PRINTORDERRENDITION 9,
	/// EpxComponentCopyToUploadQueue 10 and COMP_STORE_CENTER 24. The server sends these integers,
	/// so inserting or moving a member changes which name a received code maps to.
	/// </summary>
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
		// the components that later versions of the type library name, as their callers use them
		EpxComponentCopyToUploadQueue,
		EpxComponentCrib,
		EpxComponentGroup,
		EpxComponentCD,
		EpxComponentDVD,
		epxStatusComponentCD,
		epxStatusComponentCDRender,
		epxStatusComponentDVD,
		epxStatusComponentFloppy,
		epxStatusComponentUSB,
		Machine,
		Printer,
		GenericNetworkTest,
		DP2_COMPONENT_WORKFLOW_MGR,
		COMP_STORE_CENTER
	}
	/// <summary>
	/// The first twelve members count from 0 to 11 by declaration order.
	/// </summary>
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
		/// <summary>
		/// From here the values are explicit, 100 to 160 in steps of 10. A received code that
		/// matches no member still converts to the enum, as an unnamed value, because enum
		/// conversion does not check.
		/// </summary>
		EPX_GENERIC_EVENT_PRODUCT_UPDATED = 100,
		EPX_GENERIC_EVENT_MAKE_IDLE_DONE = 110,
		EPX_GENERIC_EVENT_EXPORTORDERRENDITION_RENDERPROGRESS = 120,
		EPX_GENERIC_EVENT_ALARM_RAISED = 130,
		EPX_GENERIC_EVENT_AUTHORING_PROGRESS = 140,
		EPX_GENERIC_EVENT_CD_COMPLETED = 150,
		EPX_GENERIC_EVENT_GUS_PROGRESS = 160,
		// the events that later versions of the type library name, as their callers use them
		EpxGenericEventEstimatedTime,
		EpxGenericEventEstimatedBytesProcessed,
		EpxCribEventPrinterAssigned,
		EpxGroupEventProcessing,
		EpxCDEventStarting,
		EpxDVDEventStarting,
		EpxDVDEventAuthoringStarting,
		EpxDVDEventComplete,
		epxStatusWrite,
		epxStatusProgress,
		epxStatusCDVerify,
		epxStatusCDPrepare,
		epxStatusCDFinalize,
		epxStatusDVDBurned,
		PrintingAssignedOutput,
		PrintingOfCopyCompleted,
		GenericResultFail,
		GENERATE_GENERIC_EVENT_WORKFLOW_ASYNC_COMPLETE,
		EVENT_MAKEIDLECOMPLETE
	}
	/// <summary>
	/// ComSourceInterfaces lists the three event interfaces this COM class raises. Its extern
	/// events are wired by the runtime, not by managed fields.
	/// </summary>
	[Guid("9A942822-909C-45E4-9E19-7E68B03D1CCB")]
	[ComSourceInterfaces("EPXORDERSTATUSLib._IEpxOrderStatusCollectionEvents\0EPXORDERSTATUSLib._IEpxProductStatusEvents\0EPXORDERSTATUSLib._IEpxGenericStatusEvents\0\0")]
	[TypeLibType((short)2)]
	[ClassInterface((short)0)]
	[ComImport]
	public class EpxOrderStatusCollectionClass : IEpxOrderStatusCollection, EpxOrderStatusCollection, _IEpxOrderStatusCollectionEvents_Event, _IEpxProductStatusEvents_Event, _IEpxGenericStatusEvents_Event, global::System.Collections.IEnumerable
	{
		public virtual extern event _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler OnGenericStatusEvent;
		public virtual extern event _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler OnNewOrder;
		public virtual extern event _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler OnOrderUpdated;
		public virtual extern event _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler OnOrderDeleted;

		/// <summary>
		/// DispId -4 is the standard COM id for a new enumerator, and the custom marshaler wraps
		/// the server's IEnumVARIANT as an IEnumerator. As a result, foreach over this collection
		/// asks the server for each entry as it goes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc((short)1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern global::System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Read from the server on every access rather than cached, so keep it in a local when
		/// looping.
		/// </summary>
		[DispId(1)]
		public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		/// <summary>
		/// SpecialName marks this as the getter of an indexed property, which C# code calls as a
		/// method. The entry comes back as a VARIANT, so the caller must check its runtime type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_OrderStatusEntry([In] int nOrderId);

		/// <summary>
		/// Pause, Cancel, Resume, Delete and ChangeOrderPriority return nothing. A failing HRESULT
		/// from the server therefore reaches the caller as an exception rather than a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Pause([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Cancel([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void Resume([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void Delete([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
	}
	/// <summary>
	/// A second imported collection, of task entries; unlike the order collection it lists no event
	/// sources and looks entries up by a string name instead of an order id.
	/// </summary>
	[Guid("B0502DB0-90EA-4AB5-9613-4F992EFA62DE")]
	[ClassInterface((short)0)]
	[TypeLibType((short)2)]
	[ComImport]
	public class EpxTaskInfoCollectionClass : IEpxTaskInfoCollection, EpxTaskInfoCollection, global::System.Collections.IEnumerable
	{
		/// <summary>
		/// Same enumerator marshalling as the order collection, so foreach walks the server's
		/// entries through IEnumVARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc((short)1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern global::System.Collections.IEnumerator GetEnumerator();

		[DispId(1)]
		public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		/// <summary>
		/// The name crosses as a BSTR, and the returned VARIANT's type is set by the server.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_TaskInfoEntry([In][MarshalAs(UnmanagedType.BStr)] string Name);
	}
	/// <summary>
	/// GetEnumerator is redeclared with new so that the COM enumerator with DispId -4 takes the
	/// place of IEnumerable's; the other members and DispIds mirror those on
	/// EpxOrderStatusCollectionClass.
	/// </summary>
	[TypeLibType((short)4160)]
	[Guid("B6AF321C-2E77-434D-B520-9148504985CA")]
	[ComImport]
	public interface IEpxOrderStatusCollection : global::System.Collections.IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc((short)1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new global::System.Collections.IEnumerator GetEnumerator();

		[DispId(1)]
		int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_OrderStatusEntry([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void Pause([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void Cancel([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void Resume([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void Delete([In] int nOrderId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		void ChangeOrderPriority([In] int nOrderId, [In] int nOrderPriority);
	}
	[TypeLibType((short)4160)]
	[Guid("2E8C8E8F-0E3C-4819-A9B1-31E3273B649C")]
	[ComImport]
	public interface IEpxTaskInfoCollection : global::System.Collections.IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc((short)1)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new global::System.Collections.IEnumerator GetEnumerator();

		[DispId(1)]
		int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_TaskInfoEntry([In][MarshalAs(UnmanagedType.BStr)] string Name);
	}
	/// <summary>
	/// The generic event interface that _IEpxGenericStatusEvents_SinkHelper implements. DispId 1 is
	/// how the server's dispatch call finds OnGenericStatusEvent, and the two enum parameters cross
	/// as their integer values.
	/// </summary>
	[TypeLibType((short)4096)]
	[InterfaceType((short)2)]
	[Guid("92EB3CF7-6DC9-463B-B8A8-275B016272C8")]
	[ComImport]
	public interface _IEpxGenericStatusEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void OnGenericStatusEvent([In] int orderid, [In] EpxGenericEventComponent eComponent, [In] EpxGenericEvents eEvent, [In][MarshalAs(UnmanagedType.Struct)] object varArrNames, [In][MarshalAs(UnmanagedType.Struct)] object varArrValues);
	}
}
