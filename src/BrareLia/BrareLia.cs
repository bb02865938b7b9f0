/*
 * Declares managed views of a COM component so .NET code can create it and call it. The ComImport
 * class has no managed method bodies: the runtime creates the COM object named by its GUID and
 * forwards each extern call to it. Those calls go through the dual interface declared below, using
 * the same dispatch IDs. A separate sealed helper implements the event interface named in
 * ComSourceInterfaces and carries a public integer cookie field.
 */
namespace BrareLia
{
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _ICalbelorIndexSpecGenWorkerEvents_SinkHelper : _ICalbelorIndexSpecGenWorkerEvents
	{
		public int m_dwCookie;
		/// <summary>
		/// The constructor is internal, so only code in this assembly can create the helper, and
		/// each new helper starts with a zero cookie.
		/// </summary>
		internal _ICalbelorIndexSpecGenWorkerEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
		}
	}
	[global::System.Runtime.InteropServices.Guid("AD4EC00E-EDED-460F-920E-7AC01403DB8A")]
	[global::System.Runtime.InteropServices.ComSourceInterfaces("BrareLia._ICalbelorIndexSpecGenWorkerEvents\0\0")]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
	[global::System.Runtime.InteropServices.ComImport]
	public class CalbelorIndexSpecGenWorkerClass : ICalbelorIndexSpecGenWorker, CalbelorIndexSpecGenWorker, _ICalbelorIndexSpecGenWorkerEvents_Event
	{
		/// <summary>
		/// With extern and InternalCall, the runtime supplies the body and passes the call to the
		/// COM object. The first argument is marshaled as a raw IUnknown pointer and both strings
		/// as BSTRs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispId(1)]
		public virtual extern void Init([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[global::System.Runtime.InteropServices.DispId(2)]
		public virtual extern void Ping();
	}
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("2EE25A3D-1AF6-49B1-B480-5A126DDA4254")]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface ICalbelorIndexSpecGenWorker
	{
		[global::System.Runtime.InteropServices.DispId(1)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Init([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkSharedServices, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComponentName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrInitString);

		[global::System.Runtime.InteropServices.DispId(2)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Ping();
	}
}
