/*
 * Declares managed bindings to a COM component that loads and unloads media in a CD output device
 * and reports and switches the device's state. The status enums type the out parameters that the
 * load and unload calls fill in. The COM class implements the device interface, whose calls the
 * runtime forwards to the native object. A hidden sink class carries an integer that starts at
 * zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TalvoBex
{
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ICalbelorCDOutputDefaultSupportEvents_SinkHelper :
		_ICalbelorCDOutputDefaultSupportEvents
	{

		//--------------------------------------------------------------------
		// Fields
		//--------------------------------------------------------------------
		public int m_dwCookie;

		//--------------------------------------------------------------------
		// Constructor
		//--------------------------------------------------------------------
		internal _ICalbelorCDOutputDefaultSupportEvents_SinkHelper()
		{
			// Stays zero until other code writes to this public field, since nothing else here
			// assigns it.
			m_dwCookie = 0;
		}

	}

	/// <summary>
	/// Its numeric values must match what the native side writes into the low-media out parameter,
	/// so they must not be renumbered.
	/// </summary>
	public enum CalbelorCDLowMediaStatus
	{
		CDLMS_LOW_MEDIA_NA = 0,
		CDLMS_LOW_MEDIA = 1,
		CDLMS_MEDIA_NOT_LOW = 2,
	}

	/// <summary>
	/// The Guid identifies the COM class that is activated when this type is created, and the
	/// source-interface string is a null-separated list ending in a double null.
	/// </summary>
	[ComImport, ComSourceInterfaces("TalvoBex._ICalbelorCDOutputDefaultSupportEvents\0\0"), Guid("44294E33-B0F6-4C28-854D-4FCFF8457836"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class CalbelorCDOutputDefaultSupportClass : ICalbelorCDOutputDefaultSupport, CalbelorCDOutputDefaultSupport, _ICalbelorCDOutputDefaultSupportEvents_Event, ICalbelorCDOutputSupport
	{
		/// <summary>
		/// Has no managed body; the runtime routes the call to the underlying COM object and
		/// returns both statuses through the out parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ActivateDevice();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsAutoLoader();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool IsDeviceEnabled();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void EnableDevice([In] bool bEnable);
	}

	/// <summary>
	/// Its values are the integers the native calls return and must stay as listed.
	/// </summary>
	public enum CalbelorCDOutputSupportStatus
	{
		CDSS_NEEDINSERTCD = 0,
		CDSS_LOADMEDIADONE = 1,
		CDSS_LOADMEDIAERROR = 2,
		CDSS_NEEDUNLOADCD = 3,
		CDSS_UNLOADMEDIADONE = 4,
		CDSS_UNLOADMEDIAERROR = 5,
	}

	/// <summary>
	/// Because this is an IUnknown-based interface, calls bind to the native method table by
	/// declaration order, so methods must not be reordered or removed.
	/// </summary>
	[ComImport, Guid("D40C5E18-D857-483F-8BA2-0165F7A9AE98"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ICalbelorCDOutputSupport
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void LoadMedia(out CalbelorCDOutputSupportStatus pnStatus, out CalbelorCDLowMediaStatus pnLMStatus);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UnLoadMedia(out CalbelorCDOutputSupportStatus pnStatus);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Init([In, MarshalAs(UnmanagedType.IUnknown)] object punkCDSpud, [In, MarshalAs(UnmanagedType.BStr)] string bstrInitString);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ActivateDevice();
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool IsAutoLoader();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetDeviceAddress(out int pnDevIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool IsDeviceEnabled();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void EnableDevice([In] bool bEnable);
	}
}
