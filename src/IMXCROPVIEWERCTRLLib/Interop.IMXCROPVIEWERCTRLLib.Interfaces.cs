/*
 * Declares the managed view of a COM image viewer control's type library, so .NET code can call
 * into the native control and receive its events. No member here has a managed body: every method
 * is marked InternalCall with runtime-supplied code, and each call is forwarded to the native
 * object. Commands go out through IImxSinkDisp, IImxCropViewerDisp, IImxSink, IImxSink2,
 * IImxTrampData and IImxViewerHelper. Events come back through the two dispatch-only event
 * interfaces, whose methods a sink implements, and the delegate types mirror those event methods
 * so managed handlers can be attached. Vtable-based interfaces depend on member order and
 * dispatch-only ones on DispIds, so both must stay in step with the native library.
 */
namespace IMXCROPVIEWERCTRLLib
{
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Dual interface: it has no InterfaceType attribute, so the runtime treats it as dual, and
	/// late-bound callers route by DispId while early-bound callers route by vtable slot. A
	/// ComImport interface's vtable is built only from its own declared members, so the first
	/// thirteen members here repeat IImxSinkDisp's in the same order and with the same DispIds.
	/// Removing or reordering them would shift every later slot. DefaultMember points at
	/// ControlName, which holds DispId 0, the dispatch default value.
	/// </summary>
	[ComImport, Guid("D19DC918-1D98-11D3-A4C3-00104B9A367E"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), DefaultMember("ControlName")]
	public interface IImxCropViewerDisp : IImxSinkDisp
	{
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		string ControlName();
		[DispId(1012)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool StatusOK();
		[DispId(1014)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		/// <summary>
		/// GetWidth and GetHeight return bare doubles; GetUnit is the only member in this group
		/// that reports a unit alongside them.
		/// </summary>
		[DispId(1019)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		ImxSpatialUnit GetUnit();
		[DispId(1020)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetWidth();
		[DispId(1021)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetHeight();
		/// <summary>
		/// ResIdx has no managed range check. Any bound is kept, or not, by the native object, and
		/// a failing HRESULT there surfaces as a managed exception.
		/// </summary>
		[DispId(1022)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetNumResolutions();
		[DispId(1023)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetHorzResolution([In] int ResIdx);
		[DispId(1024)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetVertResolution([In] int ResIdx);
		/// <summary>
		/// Render, AsyncRender, AsyncRender2 and CancelAsyncRender keep the DispIds 1025 to 1028
		/// they have in IImxSinkDisp, so a late-bound call reaches the same native member through
		/// either interface.
		/// </summary>
		[DispId(1025)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Render();
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AsyncRender();
		/// <summary>
		/// Unlike AsyncRender, this returns an int. CancelAsyncRender and each event method
		/// identify work by an int named EventCookie.
		/// </summary>
		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int AsyncRender2();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1028)]
		void CancelAsyncRender([In] int EventCookie);
		/// <summary>
		/// From here the DispIds (5 to 8, 24 to 26, 28, 29) fall below the sink block's 1012 to
		/// 1028, so ids do not follow declaration order. Dispatch calls use only the id, while the
		/// vtable slot follows position.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		void MoveLeft([In] double dLeft);
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MoveRight([In] double dRight);
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MoveUp([In] double dUp);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(8)]
		void MoveDown([In] double dDown);
		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Rotate();
		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ZoomIn([In] double dIn);
		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ZoomOut([In] double dOut);
		/// <summary>
		/// These two repeat IImxViewerHelper's conversion methods with dispatch ids, so the mapping
		/// is also reachable late-bound. An integer window pixel goes in and a double image
		/// coordinate comes back, so the result can be fractional.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetXImageFromWindowX([In] int xWindow);
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetYImageFromWindowY([In] int yWindow);
		/// <summary>
		/// The path crosses as a BSTR and the mode as the enum's integer value. Nothing on the
		/// managed side checks that the file exists.
		/// </summary>
		[DispId(1029)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void LoadMetaDataRegistryFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
		[DispId(1030)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ClearMetaDataRegistry();
		/// <summary>
		/// UnmanagedType.Struct on an object means a VARIANT, so the managed result's runtime type
		/// depends on what the control stores under the key. Callers must test the type before
		/// casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1031)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
		[DispId(1032)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetMetaDataUsage([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
	}

	/// <summary>
	/// Outgoing, dispatch-only event interface: the control calls a sink through IDispatch::Invoke,
	/// so the DispId, not the declaration order, decides which method runs. Ids 1 to 4 and their
	/// names match IImxEvent. -600, -603, -605, -606 and -607 are the standard OLE stock event ids
	/// for Click, KeyPress, MouseDown, MouseMove and MouseUp. The 2 variants and MouseDblClick use
	/// custom ids 5 to 8.
	/// </summary>
	[ComImport, Guid("94B860F0-C80F-11D2-8041-006008AEC83C"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IImxCropViewerEvent
	{
		[DispId(1)]
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventStarted([In] int EventCookie);
		[PreserveSig, DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventDone([In] int EventCookie);
		[PreserveSig, DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventProgress([In] int EventCookie, [In] int PercentDone);
		/// <summary>
		/// The fields of a COM error arrive as separate arguments rather than an exception object,
		/// with each string marshaled from a BSTR.
		/// </summary>
		[PreserveSig, DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventError([In] int EventCookie, short Number, [MarshalAs(UnmanagedType.BStr)] string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext);
		/// <summary>
		/// ComAliasName only records the stdole pixel type names; the coordinate still crosses as a
		/// plain int, just as in the 2 variants that lack the alias.
		/// </summary>
		[PreserveSig, DispId(-606)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[PreserveSig, DispId(-600)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Click();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig, DispId(-605)]
		void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(-607)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
		void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
		void MouseDown2(short Button, short Shift, int x, int y);
		[DispId(6)]
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseUp2(short Button, short Shift, int x, int y);
		[DispId(7), PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseMove2(short Button, short Shift, int x, int y);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8), PreserveSig]
		void MouseDblClick(short Button, short Shift, int x, int y);
		/// <summary>
		/// The key arrives by reference, so a value the handler writes to pKeyAscii is passed back
		/// to the control that raised the event.
		/// </summary>
		[DispId(-603), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
		void KeyPress(ref short pKeyAscii);
	}

	/// <summary>
	/// Each method of IImxCropViewerEvent has one delegate, thirteen in all, named after interface
	/// and method, with that method's parameters and marshaling copied. ComVisible(false) keeps the
	/// delegates out of COM's view. If an event method's signature changes, its delegate must
	/// change with it or handlers will no longer match.
	/// </summary>
	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_ClickEventHandler();

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_EventDoneEventHandler([In] int EventCookie);

	/// <summary>
	/// The string parameters keep their BSTR marshaling so the delegate's signature matches
	/// EventError exactly.
	/// </summary>
	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_EventErrorEventHandler([In] int EventCookie, short Number, [MarshalAs(UnmanagedType.BStr)] string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_EventProgressEventHandler([In] int EventCookie, [In] int PercentDone);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_EventStartedEventHandler([In] int EventCookie);

	/// <summary>
	/// The ref parameter is kept so a handler can still pass a changed key code back, as the event
	/// method allows.
	/// </summary>
	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_KeyPressEventHandler(ref short pKeyAscii);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseDblClickEventHandler(short Button, short Shift, int x, int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseDown2EventHandler(short Button, short Shift, int x, int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseMove2EventHandler(short Button, short Shift, int x, int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseUp2EventHandler(short Button, short Shift, int x, int y);

	[ComVisible(false)]
	public delegate void IImxCropViewerEvent_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

	/// <summary>
	/// Dispatch-only progress interface with the same names and DispIds 1 to 4 as the first four
	/// methods of IImxCropViewerEvent, so a sink answers those ids the same way through either
	/// interface. Here every EventError parameter is marked [In].
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("18136642-A8CD-4B22-9AB3-6AA9C89D69A9"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IImxEvent
	{
		[DispId(1)]
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventStarted([In] int EventCookie);
		[DispId(2)]
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EventDone([In] int EventCookie);
		[PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
		void EventProgress([In] int EventCookie, [In] int PercentDone);
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
		void EventError([In] int EventCookie, [In] short Number, [MarshalAs(UnmanagedType.BStr), In] string Description, [In] int Scode, [MarshalAs(UnmanagedType.BStr), In] string Source, [MarshalAs(UnmanagedType.BStr), In] string HelpFile, [In] int HelpContext);
	}

	/// <summary>
	/// IUnknown-based, so calls go through vtable slots in declaration order and the DispIds on the
	/// properties do not route them. Each property accessor takes its own slot, get before set,
	/// between ControlName and StatusOK and between StatusOK and DumpGraph. Without PreserveSig, a
	/// failing HRESULT becomes a managed exception. ImageSource and Label appear only here, not in
	/// IImxSinkDisp.
	/// </summary>
	[Guid("156DCD13-2167-11D2-970C-080009DBE8E9"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface IImxSink
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		string ControlName();
		[DispId(1610678273)]
		string ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		bool StatusOK();
		[DispId(1610678276)]
		string Label
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		ImxSpatialUnit GetUnit();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetWidth();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetHeight();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetNumResolutions();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetVertResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Render();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AsyncRender();
	}

	/// <summary>
	/// Holds the two members IImxSinkDisp places after AsyncRender, in a separate vtable. Casting
	/// the control to this interface makes a separate QueryInterface for its Guid, and that cast
	/// throws InvalidCastException if the object does not support it.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D906F3C8-00C9-11D4-BF99-0004AC962330"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
	public interface IImxSink2
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int AsyncRender2();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CancelAsyncRender([In] int EventCookie);
	}

	/// <summary>
	/// Dual counterpart combining IImxSink's methods, without ImageSource and Label, and
	/// IImxSink2's two, giving all of them fixed DispIds for late binding. IImxCropViewerDisp
	/// begins with these same thirteen members in this order.
	/// </summary>
	[ComImport, Guid("5CB210E1-18EE-11D3-A4C2-00104B9A367E"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), DefaultMember("ControlName")]
	public interface IImxSinkDisp
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ControlName();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1012)]
		bool StatusOK();
		[DispId(1014), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1019)]
		ImxSpatialUnit GetUnit();
		[DispId(1020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetWidth();
		[DispId(1021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetHeight();
		[DispId(1022), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetNumResolutions();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1023)]
		int GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1024)]
		int GetVertResolution([In] int ResIdx);
		[DispId(1025), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Render();
		[DispId(1026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AsyncRender();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1027)]
		int AsyncRender2();
		[DispId(1028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void CancelAsyncRender([In] int EventCookie);
	}

	/// <summary>
	/// Key-value store with BSTR keys and VARIANT values (UnmanagedType.Struct on object). Every
	/// result comes back through an out parameter rather than a return value, including
	/// ContainsKey's bool, so this managed shape must match the native signatures argument for
	/// argument.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FOleAutomation), Guid("F5C7E955-4678-45CE-99D4-3ADA64435A77"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IImxTrampData
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetTrampData([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [In, MarshalAs(UnmanagedType.Struct)] object varValue);
		/// <summary>
		/// The VARIANT written back is converted to whatever managed type matches its contents. The
		/// caller gets an object and must check its type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetTrampData([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [Out, MarshalAs(UnmanagedType.Struct)] out object varValue);
		/// <summary>
		/// The key names arrive in one VARIANT typed only as object here, so callers cast it to the
		/// array type they expect.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetTrampDataKeyNames([Out, MarshalAs(UnmanagedType.Struct)] out object varSafeArrayKeyNames);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ContainsKey([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, out bool bContainsKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ClearTrampDataKey([In, MarshalAs(UnmanagedType.BStr)] string bstrKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ClearTrampData();
	}

	/// <summary>
	/// Vtable interface: two conversion methods come first, then four read-only int properties that
	/// each take one slot for their getter. Adding a setter or reordering them would move later
	/// slots and break calls into the native object.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EE20CD36-B490-11D3-BF8F-0004AC962330"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
	public interface IImxViewerHelper
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetXImageFromWindowX([In] int xWindow);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		double GetYImageFromWindowY([In] int yWindow);
		/// <summary>
		/// Because this interface is IUnknown-based, the DispIds on these properties do not route
		/// calls; only the getter's position in the declaration does.
		/// </summary>
		[DispId(1610678274)]
		int ImageXOriginInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[DispId(1610678275)]
		int ImageYOriginInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[DispId(1610678276)]
		int ImageWidthInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[DispId(1610678277)]
		int ImageHeightInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
	}
}
