/*
 * Wraps a COM image component as a .NET class whose members are all extern calls that the runtime
 * forwards to the COM object, so no member has a C# body. Callers set string, short, bool and
 * double properties through IImxAutoZoomCropOperation, call Render or AsyncRender, and read a crop
 * rectangle through the CropRect getters or GetCropRect. The same object also answers the IImxSink
 * and IImxSink2 rendering queries, the metadata registry calls and the key/value tramp data calls,
 * and raises events through the IImxEvent source interface. The managed class holds no fields, so
 * any shared state lives in the COM instance.
 */
using System.Runtime;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMXAUTOZOOMCROPOPERATIONCTRLLib
{
	/// <summary>
	/// ComImport with InternalCall externs makes the runtime build a COM object and route each call
	/// to it. ClassInterfaceType.None means no class interface is generated, so the listed
	/// interfaces are the only COM-visible contracts. The ComSourceInterfaces string is a
	/// null-separated list, and the trailing nulls end it. Because the class implements
	/// IImxEvent_Event, .NET event subscriptions are wired to the object's connection points.
	/// FCanCreate lets callers create instances with new.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("IMXAUTOZOOMCROPOPERATIONCTRLLib.IImxEvent\0\0"), DefaultMember("ControlName"), Guid("E53C14CB-83BD-4C6A-91B6-7519998CF087"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport()]
	public class ImxAutoZoomCropOperationClass : IImxAutoZoomCropOperationDisp, ImxAutoZoomCropOperation, IImxEvent_Event, IImxAutoZoomCropOperation, IImxSink, IImxSink2, IEKCMetaDataRead, IImxTrampData
	{
		/// <summary>
		/// DispId 0 marks the default member for IDispatch callers, matching
		/// DefaultMember("ControlName"), and the name comes back from COM as a BSTR converted to a
		/// managed string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		public extern virtual string ControlName();
		
		/// <summary>
		/// The bool return is marshalled from the COM side, and the shown code sets no rule on when
		/// it turns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1012)]
		public extern virtual bool StatusOK();

		/// <summary>
		/// The file name crosses to COM as a BSTR, and the call passes no managed-side checks on
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1014)]
		public extern virtual void DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);

		/// <summary>
		/// The unit enum returned here is the one the GetWidth and GetHeight values can be read
		/// against.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1019)]
		public extern virtual ImxSpatialUnit GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1020)]
		public extern virtual double GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1021)]
		public extern virtual double GetHeight();

		/// <summary>
		/// Returns a count, and the two resolution getters below each take an int index; the shown
		/// code does not check that index against this count.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1022)]
		public extern virtual int GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1023)]
		public extern virtual int GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1024)]
		public extern virtual int GetVertResolution([In] int ResIdx);

		/// <summary>
		/// Render and AsyncRender both take no arguments and return nothing, so any output has to
		/// be read back later through other members or events.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1025)]
		public extern virtual void Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1026)]
		public extern virtual void AsyncRender();

		/// <summary>
		/// Unlike AsyncRender, this returns an int from the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1027)]
		public extern virtual int AsyncRender2();

		/// <summary>
		/// Takes an int cookie by value and returns nothing, so a caller gets no result from this
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1028)]
		public extern virtual void CancelAsyncRender([In] int EventCookie);

		/// <summary>
		/// DispId 22 sits outside the 1012 to 1032 run used by the other public members. All four
		/// values come back through out parameters that the COM side writes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		public extern virtual void GetCropRect(out double pCropRectX, out double pCropRectY, out double pCropRectWidth, out double pCropRectHeight);

		/// <summary>
		/// The path is passed as a BSTR together with an enum mode that governs duplicate entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1029)]
		public extern virtual void LoadMetaDataRegistryFile([MarshalAs(UnmanagedType.BStr), In] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1030)]
		public extern virtual void ClearMetaDataRegistry();

		/// <summary>
		/// UnmanagedType.Struct marshals the object return as a VARIANT, so the caller gets a boxed
		/// value whose type depends on the key.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1031)]
		public extern virtual object GetMetaData([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);

		/// <summary>
		/// Has no DispId, unlike its neighbours, and returns a VARIANT for the caller to unpack.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual object GetSupportedMetaData();

		/// <summary>
		/// Takes the same BSTR key form as GetMetaData but returns an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1032)]
		public extern virtual int GetMetaDataUsage([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);

		/// <summary>
		/// Maps an enum value to a BSTR key string, and has no DispId.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual string GetAliasKey([In] TALNORIO_METADATA_ALIASKEY enumKey);

		/// <summary>
		/// The value goes across as a VARIANT, so it must be a type COM can marshal into one, and
		/// the key is a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SetTrampData([MarshalAs(UnmanagedType.BStr), In] string bstrKey, [MarshalAs(UnmanagedType.Struct), In] object varValue);

		/// <summary>
		/// The value is returned through an out VARIANT rather than as a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GetTrampData([MarshalAs(UnmanagedType.BStr), In] string bstrKey, [MarshalAs(UnmanagedType.Struct)] out object varValue);

		/// <summary>
		/// The key names come back as a single VARIANT, which the parameter name says holds a safe
		/// array.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GetTrampDataKeyNames([MarshalAs(UnmanagedType.Struct)] out object varSafeArrayKeyNames);

		/// <summary>
		/// The answer comes back through an out bool, not a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ContainsKey([MarshalAs(UnmanagedType.BStr), In] string bstrKey, out bool bContainsKey);

		/// <summary>
		/// These public tramp data methods carry no DispId and have no explicit interface versions
		/// in this class, so they are the members that satisfy IImxTrampData.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ClearTrampDataKey([MarshalAs(UnmanagedType.BStr), In] string bstrKey);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ClearTrampData();
		
		/// <summary>
		/// From here on the members are explicit interface implementations. C# reaches them only
		/// through an interface reference, and each one binds to that interface's own vtable slot
		/// rather than to the public method of the same name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string IImxAutoZoomCropOperation.ControlName();
		/// <summary>
		/// ImageSource has no public counterpart, so callers must cast to IImxAutoZoomCropOperation
		/// or IImxSink to get or set it.
		/// </summary>
		extern string IImxAutoZoomCropOperation.ImageSource
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool IImxAutoZoomCropOperation.StatusOK();

		/// <summary>
		/// Label is also reachable only through an interface cast, and it is marshalled as a BSTR
		/// both ways.
		/// </summary>
		extern string IImxAutoZoomCropOperation.Label
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxAutoZoomCropOperation.DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ImxSpatialUnit IImxAutoZoomCropOperation.GetUnit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxAutoZoomCropOperation.GetWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IImxAutoZoomCropOperation.GetHeight();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxAutoZoomCropOperation.GetNumResolutions();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxAutoZoomCropOperation.GetHorzResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxAutoZoomCropOperation.GetVertResolution([In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxAutoZoomCropOperation.Render();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxAutoZoomCropOperation.AsyncRender();

		/// <summary>
		/// This and the next five string properties are BSTR-marshalled file or directory settings
		/// with getters and setters, reachable only through IImxAutoZoomCropOperation.
		/// </summary>
		extern string IImxAutoZoomCropOperation.MSDParameterFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxAutoZoomCropOperation.SDParameterFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxAutoZoomCropOperation.FDParameterFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxAutoZoomCropOperation.ASMFDTrainingDataDir
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxAutoZoomCropOperation.ASMSearchParameterFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IImxAutoZoomCropOperation.ASMModelFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// AspectX and AspectY are 16-bit shorts, so values above 32767 cannot be passed.
		/// </summary>
		extern short IImxAutoZoomCropOperation.AspectX
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern short IImxAutoZoomCropOperation.AspectY
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// This and the other bool properties are marshalled by the runtime's default bool
		/// conversion.
		/// </summary>
		extern bool IImxAutoZoomCropOperation.PreservePortraitLandscape
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The double settings from here through MaximumCropArea go to COM as plain doubles with no
		/// managed range checks.
		/// </summary>
		extern double IImxAutoZoomCropOperation.FaceBoxScaleFactor
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IImxAutoZoomCropOperation.AutoTrim
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IImxAutoZoomCropOperation.UseRuleOfThirds
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IImxAutoZoomCropOperation.UseRuleOfThirdsForAspectRatioResize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern double IImxAutoZoomCropOperation.MinimumCropArea
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern double IImxAutoZoomCropOperation.MaximumCropArea
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IImxAutoZoomCropOperation.ForceMaximumSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// BaseName is another BSTR setting with both a getter and a setter.
		/// </summary>
		extern string IImxAutoZoomCropOperation.BaseName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The four CropRect properties have getters only, so callers cannot set the rectangle
		/// through this interface.
		/// </summary>
		extern double IImxAutoZoomCropOperation.CropRectX
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern double IImxAutoZoomCropOperation.CropRectY
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern double IImxAutoZoomCropOperation.CropRectWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern double IImxAutoZoomCropOperation.CropRectHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Returns the same four values as the CropRect getters, but in one call through out
		/// parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxAutoZoomCropOperation.GetCropRect(out double pCropRectX, out double pCropRectY, out double pCropRectWidth, out double pCropRectHeight);

		/// <summary>
		/// The IImxSink members repeat the signatures of the rendering members above, yet each is a
		/// separate vtable entry on that interface.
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
		extern void IImxSink.DumpGraph([MarshalAs(UnmanagedType.BStr), In] string Filename);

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
		/// IImxSink2 adds only these two calls, and both are bound explicitly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IImxSink2.AsyncRender2();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IImxSink2.CancelAsyncRender([In] int EventCookie);

		/// <summary>
		/// The IEKCMetaDataRead versions mirror the public metadata methods with the same BSTR,
		/// enum and VARIANT marshalling.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.LoadMetaDataRegistryFile([MarshalAs(UnmanagedType.BStr), In] string bstrFilePath, [In] TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCMetaDataRead.ClearMetaDataRegistry();

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IEKCMetaDataRead.GetMetaData([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);

		/// <summary>
		/// Explicit form of GetMetaDataUsage, with the BSTR key and int return matching the public
		/// method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern int IEKCMetaDataRead.GetMetaDataUsage([MarshalAs(UnmanagedType.BStr), In] string bstrMetadataKey);
	}
}
