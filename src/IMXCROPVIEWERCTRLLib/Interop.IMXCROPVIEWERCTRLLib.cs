/*
 * Wraps a COM viewer control with a cropping rectangle so managed code can create it, read image
 * size and resolutions, render it, move, zoom and rotate the view and crop box, read metadata, and
 * store keyed values. Every member is extern with InternalCall, so the runtime supplies each body
 * by forwarding the call to the COM object. The public virtual members form the dispatch surface
 * and carry DispIds. The same operations are also declared explicitly per interface. Callers pick
 * a surface by casting, and the cast makes the runtime query the COM object for that interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace IMXCROPVIEWERCTRLLib
{

	#region CoClasses
	/// <summary>
	/// Because of ComImport and FCanCreate, constructing this class makes the runtime create the
	/// COM object registered under the Guid rather than run managed code. ClassInterfaceType.None
	/// means no class interface is generated, so only the listed interfaces are exposed.
	/// ComSourceInterfaces names IImxCropViewerEvent as the outgoing interface, which lets the
	/// runtime connect managed event sinks through COM connection points. DefaultMember makes
	/// ControlName the member used when the object is invoked without a member name.
	/// </summary>
	[ComImport]
	[Guid("182DD8E1-969F-11D2-B1FA-0004ACC6F9E7")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IImxCropViewerEvent))]
	[DefaultMember("ControlName")]
	public class ImxCropViewerClass : IImxCropViewerDisp,
	                                  ImxCropViewer,
	                                  IImxCropViewerEvent_Event,
	                                  IImxCropViewer,
	                                  IImxCropViewer2,
	                                  IImxViewerHelper,
	                                  IImxSink,
	                                  IImxSink2,
	                                  IEKCMetaDataRead,
	                                  IImxTrampData
	{
		#region IImxCropViewerDisp Implementation
		/// <summary>
		/// DispId 0 is the dispatch default member, which matches the DefaultMember attribute on
		/// the class. The COM BSTR result is converted into a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string ControlName();
		/// <summary>
		/// The bool result is marshalled from a COM boolean. A late-bound caller reaches this
		/// method through IDispatch with id 1012. An early-bound caller reaches it through the
		/// class's virtual slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1012)]
		public virtual extern bool StatusOK();
		/// <summary>
		/// The managed string is marshalled in as a BSTR, and nothing is copied back. What is
		/// written, and where, is decided entirely by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1014)]
		public virtual extern void DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		/// <summary>
		/// Returns the ImxSpatialUnit enum value as the COM object reports it. The managed side
		/// does no mapping or range check on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1019)]
		public virtual extern ImxSpatialUnit GetUnit();
		/// <summary>
		/// GetWidth and GetHeight return doubles straight from the COM object. GetUnit is the
		/// member on this surface that reports an ImxSpatialUnit.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1020)]
		public virtual extern double GetWidth();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1021)]
		public virtual extern double GetHeight();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1022)]
		public virtual extern int GetNumResolutions();
		/// <summary>
		/// ResIdx is passed through unchecked on the managed side. Any rule relating it to
		/// GetNumResolutions is enforced, or not, by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1023)]
		public virtual extern int GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1024)]
		public virtual extern int GetVertResolution([In] int ResIdx);
		/// <summary>
		/// Render takes no arguments and returns nothing. AsyncRender does the same, and
		/// AsyncRender2 hands back an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1025)]
		public virtual extern void Render();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1026)]
		public virtual extern void AsyncRender();
		/// <summary>
		/// Returns an int, which is the same type that CancelAsyncRender accepts as its EventCookie
		/// argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1027)]
		public virtual extern int AsyncRender2();
		/// <summary>
		/// The int is passed in by value. No managed code records or validates which values were
		/// earlier returned by AsyncRender2.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1028)]
		public virtual extern void CancelAsyncRender([In] int EventCookie);
		/// <summary>
		/// Each of the four move methods takes a single double that is passed in unchanged. The
		/// units and any clamping belong to the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void MoveLeft([In] double dLeft);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void MoveRight([In] double dRight);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void MoveUp([In] double dUp);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void MoveDown([In] double dDown);
		/// <summary>
		/// Takes no parameters, so any rotation step or angle is fixed inside the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		public virtual extern void Rotate();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		public virtual extern void ZoomIn([In] double dIn);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		public virtual extern void ZoomOut([In] double dOut);
		/// <summary>
		/// Takes an int window coordinate and returns a double image coordinate. The conversion
		/// runs entirely in the COM object. IImxViewerHelper exposes the same pair together with
		/// the image's placement in the window.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		public virtual extern double GetXImageFromWindowX([In] int xWindow);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		public virtual extern double GetYImageFromWindowY([In] int yWindow);
		/// <summary>
		/// The path goes in as a BSTR. The enum selects how duplicate entries are handled and is
		/// passed by value without validation.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1029)]
		public virtual extern void LoadMetaDataRegistryFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1030)]
		public virtual extern void ClearMetaDataRegistry();
		/// <summary>
		/// UnmanagedType.Struct marshals the COM VARIANT result into a managed object. Callers must
		/// inspect its runtime type themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1031)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
		/// <summary>
		/// The key is sent as a BSTR, and the int result is returned unchanged from the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1032)]
		public virtual extern int GetMetaDataUsage([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
		#endregion

		#region explicit IImxCropViewer Implementation
		/// <summary>
		/// Explicit implementations are reachable only after casting to IImxCropViewer. The runtime
		/// then calls through that interface's own vtable, not the dispatch surface above.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxCropViewer.ControlName();
		/// <summary>
		/// Property accessors are declared one by one so each can carry its own marshalling. The
		/// getter converts a BSTR result, and the setter sends the new value in as a BSTR.
		/// </summary>
		extern string IImxCropViewer.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxCropViewer.StatusOK();
		extern string IImxCropViewer.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxCropViewer.GetUnit();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxCropViewer.GetWidth();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxCropViewer.GetHeight();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer.GetNumResolutions();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer.GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer.GetVertResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.Render();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.AsyncRender();
		/// <summary>
		/// A read-only int reported by the COM object. No setter is declared, so assigning to it
		/// does not compile.
		/// </summary>
		extern int IImxCropViewer.Window
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// CropX, CropY, CropWidth and CropHeight each have a getter and a setter that pass doubles
		/// straight through. Any interplay between them, or with the min and max limits, is handled
		/// by the COM object.
		/// </summary>
		extern double IImxCropViewer.CropX
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropY
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.MoveLeft([In] double dLeft);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.MoveRight([In] double dRight);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.MoveUp([In] double dUp);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.MoveDown([In] double dDown);
		/// <summary>
		/// The min and max crop sizes are plain double properties on the managed side. Nothing here
		/// enforces min not exceeding max.
		/// </summary>
		extern double IImxCropViewer.CropMinWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropMaxWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropMaxHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer.CropMinHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// These bool flags are read and written one at a time through separate COM calls, so
		/// setting several of them takes one call each.
		/// </summary>
		extern bool IImxCropViewer.IsCropVisible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer.IsCropMovable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer.MaintainAspectRatio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer.IsCropMouseMovable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer.IsCropMouseResizable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// The Enable properties are getter-only bools. Their values come from the COM object's
		/// current state at the moment of each read.
		/// </summary>
		extern bool IImxCropViewer.EnableZoomIn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer.EnableZoomOut
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer.EnableMoveUp
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer.EnableMoveDown
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer.EnableMoveLeft
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer.EnableMoveRight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.Rotate();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.ZoomIn([In] double dIn);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer.ZoomOut([In] double dOut);
		/// <summary>
		/// AspectRatio is a read-write double sitting next to the MaintainAspectRatio flag. Their
		/// combined behaviour lives in the COM object.
		/// </summary>
		extern double IImxCropViewer.AspectRatio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		#endregion

		#region explicit IImxCropViewer2 Implementation
		/// <summary>
		/// IImxCropViewer2 repeats the whole IImxCropViewer member set on its own vtable. Casting
		/// to it calls through a separate interface pointer from the one IImxCropViewer uses.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxCropViewer2.ControlName();
		extern string IImxCropViewer2.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxCropViewer2.StatusOK();
		extern string IImxCropViewer2.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxCropViewer2.GetUnit();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxCropViewer2.GetWidth();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxCropViewer2.GetHeight();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer2.GetNumResolutions();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer2.GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxCropViewer2.GetVertResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.Render();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.AsyncRender();
		extern int IImxCropViewer2.Window
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern double IImxCropViewer2.CropX
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropY
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.MoveLeft([In] double dLeft);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.MoveRight([In] double dRight);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.MoveUp([In] double dUp);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.MoveDown([In] double dDown);
		extern double IImxCropViewer2.CropMinWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropMaxWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropMaxHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern double IImxCropViewer2.CropMinHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.IsCropVisible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.IsCropMovable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.MaintainAspectRatio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.IsCropMouseMovable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.IsCropMouseResizable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IImxCropViewer2.EnableZoomIn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer2.EnableZoomOut
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer2.EnableMoveUp
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer2.EnableMoveDown
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer2.EnableMoveLeft
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern bool IImxCropViewer2.EnableMoveRight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.Rotate();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.ZoomIn([In] double dIn);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxCropViewer2.ZoomOut([In] double dOut);
		extern double IImxCropViewer2.AspectRatio
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// This is the only property in this region that IImxCropViewer lacks. It is reachable
		/// solely through a cast to IImxCropViewer2.
		/// </summary>
		extern bool IImxCropViewer2.ShadeOutsideArea
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		#endregion

		#region explicit IImxViewerHelper Implementation
		/// <summary>
		/// Same conversion pair as on the dispatch surface, but called through IImxViewerHelper's
		/// vtable after a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxViewerHelper.GetXImageFromWindowX([In] int xWindow);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxViewerHelper.GetYImageFromWindowY([In] int yWindow);
		/// <summary>
		/// The origin and size getters are read-only ints. Together with the conversion methods,
		/// they describe where the image is placed in the window.
		/// </summary>
		extern int IImxViewerHelper.ImageXOriginInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern int IImxViewerHelper.ImageYOriginInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern int IImxViewerHelper.ImageWidthInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern int IImxViewerHelper.ImageHeightInWindow
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		#endregion

		#region explicit IImxSink Implementation
		/// <summary>
		/// IImxSink declares the source-level subset: name, image source, label, status, size,
		/// resolutions and rendering. A caller holding only this interface cannot reach crop or
		/// navigation members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxSink.ControlName();
		extern string IImxSink.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxSink.StatusOK();
		extern string IImxSink.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink.DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxSink.GetUnit();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxSink.GetWidth();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxSink.GetHeight();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink.GetNumResolutions();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink.GetHorzResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink.GetVertResolution([In] int ResIdx);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink.Render();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink.AsyncRender();
		#endregion

		#region explicit IImxSink2 Implementation
		/// <summary>
		/// IImxSink2 adds the int-returning render and its cancel counterpart. Cast to IImxSink2 to
		/// use them early-bound.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink2.AsyncRender2();
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink2.CancelAsyncRender([In] int EventCookie);
		#endregion

		#region explicit IEKCMetaDataRead Implementation
		/// <summary>
		/// The metadata registry members are reached here through an IEKCMetaDataRead cast. The
		/// public members with DispIds 1029 to 1032 expose the same operations for dispatch
		/// callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.LoadMetaDataRegistryFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.ClearMetaDataRegistry();
		/// <summary>
		/// The VARIANT result becomes a managed object, which may need type checks before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCMetaDataRead.GetMetaData([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
		#endregion

		#region IImxTrampData Implementation
		/// <summary>
		/// Returns a VARIANT marshalled as object, so the shape of the supported-metadata data must
		/// be checked at runtime.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetSupportedMetaData();
		/// <summary>
		/// Although it sits in this region, this member is the explicit IEKCMetaDataRead
		/// implementation of GetMetaDataUsage. It is reachable only through that interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IEKCMetaDataRead.GetMetaDataUsage([In, MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);
		/// <summary>
		/// The enum is passed by value, and the returned BSTR is converted into a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetAliasKey([In] TALNORIO_METADATA_ALIASKEY enumKey);
		/// <summary>
		/// The key travels as a BSTR and the value as a VARIANT, so only VARIANT-compatible managed
		/// values can be marshalled.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetTrampData([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [In, MarshalAs(UnmanagedType.Struct)] object varValue);
		/// <summary>
		/// Returns nothing directly. The stored value comes back through the out VARIANT parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetTrampData([In, MarshalAs(UnmanagedType.BStr)] string bstrKey, [MarshalAs(UnmanagedType.Struct)] out object varValue);
		/// <summary>
		/// The key names are delivered in one out VARIANT, and the caller must unpack its contents.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetTrampDataKeyNames([MarshalAs(UnmanagedType.Struct)] out object varSafeArrayKeyNames);
		/// <summary>
		/// The answer arrives through the out bool rather than a return value, so callers must
		/// declare a variable to receive it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ContainsKey([In, MarshalAs(UnmanagedType.BStr)] string bstrKey,  out bool bContainsKey);
		/// <summary>
		/// Removes a single key passed as a BSTR. ClearTrampData takes no key and works on the
		/// whole collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearTrampDataKey([In, MarshalAs(UnmanagedType.BStr)] string bstrKey);
		/// <summary>
		/// Takes no arguments and returns nothing, so callers get no count or status back from the
		/// COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearTrampData();
		#endregion
	}
	#endregion
}
