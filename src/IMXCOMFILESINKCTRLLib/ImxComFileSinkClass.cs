/*
 * Exposes a COM image file sink object to .NET. Constructing the class makes the runtime create
 * the registered COM object, and every member is an extern stub that hands the call to that
 * object, so nothing here keeps its own state. The public virtual members carry dispatch IDs and
 * serve callers holding the class type. Each explicit interface block lets a caller cast to one
 * interface version and reach the COM object through it. The members fall into groups: sink
 * configuration and rendering, JPEG compression setup, metadata reading and persisting, tagged
 * attributes, and a keyed store of VARIANT values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMXCOMFILESINKCTRLLib
{
	/// <summary>
	/// ComImport with Guid means a plain new ImxComFileSinkClass() asks the runtime to create the
	/// COM class with that CLSID, and FCanCreate marks it as creatable. ClassInterfaceType.None
	/// means no extra class interface is produced, so callers use the listed interfaces.
	/// ComSourceInterfaces takes a list of names separated by nulls and ending with two nulls; here
	/// it names only IImxEvent. That interface is the outgoing event interface whose connection the
	/// IImxEvent_Event implementation uses to pass COM events to .NET handlers.
	/// </summary>
	[ComImport, Guid("F61F79AA-C033-11D2-8040-006008AEC83C"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("IMXCOMFILESINKCTRLLib.IImxEvent\0\0")]
	public class ImxComFileSinkClass : IImxComFileSinkDisp, ImxComFileSink, IImxEvent_Event, IImxComFileSink, IImxComFileSink2, IImxComFileSink3, IImxComFileSink4, IImxComFileSink5, IImxSink, IImxSink2, IEKCJpegCompressSetup2, IEKCMetaDataRead, IEKCAttributesEx, IEKCAttributesEx2, IImxTrampData
	{
		/// <summary>
		/// DispId 0 is the COM default member, so a late-bound caller that reads the object's value
		/// with no member name gets ControlName. The BSTR result arrives as a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(0)]
		public virtual extern string ControlName();

		/// <summary>
		/// No PreserveSig is applied anywhere in this class, so a failing HRESULT from the COM
		/// object becomes an exception. The bool here is the method's retval, not its status code.
		/// When the call throws, no StatusOK value is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1012)]
		public virtual extern bool StatusOK();

		/// <summary>
		/// Filename goes across as a BSTR, and a null string goes as a null BSTR. Whether anything
		/// is written, and where, is decided inside the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1014)]
		public virtual extern void DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		/// <summary>
		/// The spatial unit comes back as an ImxSpatialUnit enum value, next to the double width
		/// and height that the two methods below return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1019)]
		public virtual extern ImxSpatialUnit GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1020)]
		public virtual extern double GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1021)]
		public virtual extern double GetHeight();

		/// <summary>
		/// GetNumResolutions returns the count that GetHorzResolution and GetVertResolution index
		/// into through ResIdx. The index base and what happens out of range are decided by the COM
		/// object, and a failing call throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1022)]
		public virtual extern int GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1023)]
		public virtual extern int GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1024)]
		public virtual extern int GetVertResolution([In] int ResIdx);

		/// <summary>
		/// Render, AsyncRender and AsyncRender2 are the three render entries on the public surface.
		/// Render and AsyncRender return nothing to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1025)]
		public virtual extern void Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1026)]
		public virtual extern void AsyncRender();

		/// <summary>
		/// Unlike AsyncRender, this returns an int, the same type that CancelAsyncRender takes as
		/// its EventCookie.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1027)]
		public virtual extern int AsyncRender2();

		/// <summary>
		/// EventCookie is passed by value as a plain int. A cookie that the COM object rejects
		/// shows up as an exception, because HRESULTs are not preserved.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1028)]
		public virtual extern void CancelAsyncRender([In] int EventCookie);

		/// <summary>
		/// bstrFilePath is marshaled as a BSTR. enumMode is handed to the COM object unchanged as a
		/// TALNORIO_MMA_DUPLICATE_ENTRY_MODE value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1029)]
		public virtual extern void LoadMetaDataRegistryFile([In] [MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1030)]
		public virtual extern void ClearMetaDataRegistry();

		/// <summary>
		/// UnmanagedType.Struct marshals the result as a VARIANT, so the managed object can be any
		/// VARIANT-backed type, such as a string, a number or an array. Callers must check its
		/// runtime type before they cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(1031)]
		public virtual extern object GetMetaData([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		/// <summary>
		/// The same string key used by GetMetaData selects the entry, and the answer comes back as
		/// a bare int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1032)]
		public virtual extern int GetMetaDataUsage([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		/// <summary>
		/// tableNo is a 16-bit short, and the table is read from the named file by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void AddQuantTableViaFile([In] short tableNo, [In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		/// <summary>
		/// QuantSafeArray travels as a VARIANT, so the caller passes a managed array boxed as
		/// object. quality is a short. bForceBaseline crosses as a VARIANT_BOOL by default COM bool
		/// marshaling.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void AddQuantTableViaMemory([In] short tableNo, [In] [MarshalAs(UnmanagedType.Struct)] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);

		/// <summary>
		/// ClearAllAttributesEx, SetAttributeEx, ClearAttributeEx and GetAttributeEx all work on
		/// values keyed by COM_ATTRIBUTE_TAG. Clearing all of them takes no tag.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void ClearAllAttributesEx();

		/// <summary>
		/// pValue is a VARIANT passed by reference, so the COM object may replace the caller's
		/// variable. After the call, callers should reread pValue instead of assuming it still
		/// holds what they passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void SetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag, [In] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern void ClearAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		/// <summary>
		/// Returns the stored value as a VARIANT-backed object. Its type depends on the tag.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(11)]
		public virtual extern object GetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		/// <summary>
		/// The supported, writable and persistable attribute queries each return their answer boxed
		/// in one VARIANT, rather than as a typed .NET collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(12)]
		public virtual extern object GetSupportedAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(13)]
		public virtual extern object GetWritableAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(14)]
		public virtual extern object GetPersistableAttributesEx();

		/// <summary>
		/// ClearWriterGUID takes no argument. It is the only WriterGUID member on the public
		/// surface; the property and the string-keyed indexer are reachable only through
		/// IImxComFileSink2 and later.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern void ClearWriterGUID();

		/// <summary>
		/// From here on, each interface version gets its own explicit implementation, even where
		/// names and signatures repeat. Which stub runs depends on the interface type the caller
		/// holds, and editing one version's member leaves the others unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxComFileSink.ControlName();

		/// <summary>
		/// ImageSource is a read/write string property whose get and set both marshal as BSTR. It
		/// exists only on the interfaces, not on the public class surface.
		/// </summary>
		extern string IImxComFileSink.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxComFileSink.StatusOK();

		/// <summary>
		/// Label follows the same BSTR get/set pattern as ImageSource.
		/// </summary>
		extern string IImxComFileSink.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxComFileSink.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink.AsyncRender();

		/// <summary>
		/// FileExtension and Description are get-only, so callers cannot assign them through any of
		/// the sink interfaces.
		/// </summary>
		extern string IImxComFileSink.FileExtension
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink.Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Filename is read/write. A caller sets it through this interface before rendering when
		/// the file name must be chosen in code.
		/// </summary>
		extern string IImxComFileSink.Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// IImxComFileSink2 repeats the IImxComFileSink members and adds WriterGUID,
		/// ClearWriterGUID and a string-keyed indexer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxComFileSink2.ControlName();

		extern string IImxComFileSink2.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxComFileSink2.StatusOK();

		extern string IImxComFileSink2.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink2.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxComFileSink2.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink2.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink2.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink2.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink2.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink2.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink2.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink2.AsyncRender();

		extern string IImxComFileSink2.FileExtension
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink2.Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink2.Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// WriterGUID is a string in both directions. It is not a System.Guid, so formatting is
		/// left to the caller and the COM object.
		/// </summary>
		extern string IImxComFileSink2.WriterGUID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink2.ClearWriterGUID();

		/// <summary>
		/// This indexer is get-only and takes a BSTR key, returning a bool. In C# it is read as
		/// ((IImxComFileSink2)sink)[key].
		/// </summary>
		extern bool IImxComFileSink2.this[[In] [MarshalAs(UnmanagedType.BStr)] string bstrWriterGUID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// IImxComFileSink3 repeats IImxComFileSink2 and adds the MetadataTraversalHint property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxComFileSink3.ControlName();

		extern string IImxComFileSink3.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxComFileSink3.StatusOK();

		extern string IImxComFileSink3.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink3.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxComFileSink3.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink3.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink3.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink3.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink3.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink3.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink3.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink3.AsyncRender();

		extern string IImxComFileSink3.FileExtension
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink3.Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink3.Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxComFileSink3.WriterGUID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink3.ClearWriterGUID();

		extern bool IImxComFileSink3.this[[In] [MarshalAs(UnmanagedType.BStr)] string bstrWriterGUID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The hint is a read/write ImxMetadataTraversalHint enum value, passed by value in both
		/// directions.
		/// </summary>
		extern ImxMetadataTraversalHint IImxComFileSink3.MetadataTraversalHint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// IImxComFileSink4's explicit block matches IImxComFileSink3's. Its metadata persist-key
		/// members follow as public virtual methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxComFileSink4.ControlName();

		extern string IImxComFileSink4.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxComFileSink4.StatusOK();

		extern string IImxComFileSink4.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink4.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxComFileSink4.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink4.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink4.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink4.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink4.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink4.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink4.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink4.AsyncRender();

		extern string IImxComFileSink4.FileExtension
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink4.Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink4.Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxComFileSink4.WriterGUID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink4.ClearWriterGUID();

		extern bool IImxComFileSink4.this[[In] [MarshalAs(UnmanagedType.BStr)] string bstrWriterGUID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern ImxMetadataTraversalHint IImxComFileSink4.MetadataTraversalHint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Unlike the public members above, these three have no DispId attribute. They are public
		/// and reachable by callers holding the class type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetMetadataPersistKey([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		/// <summary>
		/// The collected persist keys come back as one VARIANT. Callers unpack the array
		/// themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetMetadataPersistKeys();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearMetadataPersistKeys();

		/// <summary>
		/// IImxComFileSink5 repeats IImxComFileSink4, gives the persist-key members explicit
		/// implementations, and adds UseStripMode and MaxStripSize.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IImxComFileSink5.ControlName();

		extern string IImxComFileSink5.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxComFileSink5.StatusOK();

		extern string IImxComFileSink5.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxComFileSink5.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink5.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxComFileSink5.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink5.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink5.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxComFileSink5.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.AsyncRender();

		extern string IImxComFileSink5.FileExtension
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink5.Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IImxComFileSink5.Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxComFileSink5.WriterGUID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.ClearWriterGUID();

		extern bool IImxComFileSink5.this[[In] [MarshalAs(UnmanagedType.BStr)] string bstrWriterGUID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern ImxMetadataTraversalHint IImxComFileSink5.MetadataTraversalHint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// This explicit stub and the public SetMetadataPersistKey above are separate C# members.
		/// Callers holding IImxComFileSink5 reach this one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.SetMetadataPersistKey([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IImxComFileSink5.GetMetadataPersistKeys();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxComFileSink5.ClearMetadataPersistKeys();

		/// <summary>
		/// UseStripMode is a read/write bool that crosses as a VARIANT_BOOL.
		/// </summary>
		extern bool IImxComFileSink5.UseStripMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// MaxStripSize is a plain int. Limits and units are enforced, if at all, by the COM
		/// object, and a rejected value throws.
		/// </summary>
		extern int IImxComFileSink5.MaxStripSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// IImxSink carries the core sink members without FileExtension, Description, Filename or
		/// the writer members.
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
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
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
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink.DumpGraph([In] [MarshalAs(UnmanagedType.BStr)] string Filename);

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

		/// <summary>
		/// IImxSink2 adds only AsyncRender2 and CancelAsyncRender. Their public twins carry DispIds
		/// 1027 and 1028.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink2.AsyncRender2();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink2.CancelAsyncRender([In] int EventCookie);

		/// <summary>
		/// QuantTableType is read/write through IEKCJpegCompressSetup2 only, as an
		/// IEKCQuantTableType enum value.
		/// </summary>
		extern IEKCQuantTableType IEKCJpegCompressSetup2.QuantTableType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// These explicit stubs match the public AddQuantTableViaFile and AddQuantTableViaMemory
		/// (DispIds 5 and 6). Callers holding IEKCJpegCompressSetup2 reach these instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCJpegCompressSetup2.AddQuantTableViaFile([In] short tableNo, [In] [MarshalAs(UnmanagedType.BStr)] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCJpegCompressSetup2.AddQuantTableViaMemory([In] short tableNo, [In] [MarshalAs(UnmanagedType.Struct)] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);

		/// <summary>
		/// CompressQuality is a short, the same width as the quality parameter of
		/// AddQuantTableViaMemory.
		/// </summary>
		extern short IEKCJpegCompressSetup2.CompressQuality
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// JpegSubSampling takes and returns a JpegSubSamplingOption enum value.
		/// </summary>
		extern JpegSubSamplingOption IEKCJpegCompressSetup2.JpegSubSampling
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The IEKCMetaDataRead explicit stubs mirror the public LoadMetaDataRegistryFile,
		/// ClearMetaDataRegistry and GetMetaData, so calls reach the COM object the same way
		/// whichever route the caller holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.LoadMetaDataRegistryFile([In] [MarshalAs(UnmanagedType.BStr)] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.ClearMetaDataRegistry();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCMetaDataRead.GetMetaData([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		/// <summary>
		/// GetSupportedMetaData has no explicit IEKCMetaDataRead stub here. Its result is a single
		/// VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetSupportedMetaData();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IEKCMetaDataRead.GetMetaDataUsage([In] [MarshalAs(UnmanagedType.BStr)] string bstrMetadataKey);

		/// <summary>
		/// Maps a TALNORIO_METADATA_ALIASKEY value to a BSTR returned as a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetAliasKey([In] TALNORIO_METADATA_ALIASKEY enumKey);

		/// <summary>
		/// IEKCAttributesEx exposes the attribute members without GetPersistableAttributesEx.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx.ClearAllAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx.SetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag, [In] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx.ClearAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx.GetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx.GetSupportedAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx.GetWritableAttributesEx();

		/// <summary>
		/// IEKCAttributesEx2 repeats IEKCAttributesEx and adds GetPersistableAttributesEx.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx2.ClearAllAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx2.SetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag, [In] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCAttributesEx2.ClearAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx2.GetAttributeEx([In] COM_ATTRIBUTE_TAG eAttributeTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx2.GetSupportedAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx2.GetWritableAttributesEx();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCAttributesEx2.GetPersistableAttributesEx();

		/// <summary>
		/// Stores varValue under bstrKey as a VARIANT. How an existing key is handled is decided by
		/// the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetTrampData([In] [MarshalAs(UnmanagedType.BStr)] string bstrKey, [In] [MarshalAs(UnmanagedType.Struct)] object varValue);

		/// <summary>
		/// The value comes back through an out VARIANT, not a return value. An out parameter means
		/// the caller's prior value is never sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetTrampData([In] [MarshalAs(UnmanagedType.BStr)] string bstrKey, [MarshalAs(UnmanagedType.Struct)] out object varValue);

		/// <summary>
		/// The key names arrive as one VARIANT in an out parameter. Callers cast it to an array
		/// before they use it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetTrampDataKeyNames([MarshalAs(UnmanagedType.Struct)] out object varSafeArrayKeyNames);

		/// <summary>
		/// The answer is delivered through the out bool, not through a return value. The bool
		/// marshals as a VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ContainsKey([In] [MarshalAs(UnmanagedType.BStr)] string bstrKey, out bool bContainsKey);

		/// <summary>
		/// ClearTrampDataKey removes one key, and ClearTrampData below takes no key. Whether a
		/// missing key throws is up to the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearTrampDataKey([In] [MarshalAs(UnmanagedType.BStr)] string bstrKey);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClearTrampData();

		/// <summary>
		/// This takes ref where the public ContainsKey takes out, so they are different methods.
		/// The caller's initial bKeyFound is sent in and may be overwritten. bstrKey has no
		/// MarshalAs and still defaults to BSTR under COM interface marshaling.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxTrampData.ContainsKey(string bstrKey, ref bool bKeyFound);

		/// <summary>
		/// Callers holding IImxTrampData reach this ref form. Whatever trampVal held beforehand is
		/// marshaled in as a VARIANT and may be replaced.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxTrampData.GetTrampData(string bstrKey, ref object trampVal);
	}
}
