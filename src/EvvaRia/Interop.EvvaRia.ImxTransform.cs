/*
 * Declares managed views of native COM types: an image transform, category collections, creative
 * scenes, stream persistence and spatial settings. .NET code calls them through runtime-callable
 * wrappers. No method has a managed body; each member is InternalCall with MethodCodeType.Runtime,
 * so the runtime forwards every call to the native object and marshals strings as BSTRs.
 * Interfaces are bound by vtable slot order, and late-bound use of the dual and dispatch ones
 * relies on their DispIds, so members must keep both their order and their numbers. The enums
 * carry the integer codes exchanged with these calls, such as the color space and unit returned
 * per output index.
 */
namespace EvvaRia {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;
    
    
    /// <summary>
    /// FDual together with FDispatchable means a call can go through the vtable or by DispId, so
    /// both the member order and each DispId must match the native type library. DefaultMember
    /// names ControlName, which also holds DispId 0, the value a late-bound caller gets when it
    /// uses the object without naming a member.
    /// </summary>
    [ComImport()]
    [Guid("DA300E60-1831-11D3-A4C2-00104B9A367E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("ControlName")]
    public interface IImxTransformDisp {
        
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        
        /// <summary>
        /// A bool without MarshalAs uses the COM interop default, VARIANT_BOOL, on the native side.
        /// </summary>
        [DispId(1012)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool StatusOK();
        
        /// <summary>
        /// No PreserveSig is set, so a failing HRESULT from the native call surfaces as an
        /// exception instead of a return value; this holds for every method in this file.
        /// </summary>
        [DispId(1014)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DumpGraph([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// OutIdx picks which output the setting applies to; GetCaching with the same OutIdx reads
        /// it back.
        /// </summary>
        [DispId(1016)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetCaching([In()] int OutIdx, [In()] bool CachingEnabled);
        
        [DispId(1017)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetCaching([In()] int OutIdx);
        
        /// <summary>
        /// The native int is cast to ImxColorSpace without any check, so a code outside 0 to 30
        /// still arrives as that raw number.
        /// </summary>
        [DispId(1018)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ImxColorSpace GetColorSpace([In()] int OutIdx);
        
        [DispId(1019)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ImxSpatialUnit GetUnit([In()] int OutIdx);
        
        [DispId(1020)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetWidth([In()] int OutIdx);
        
        [DispId(1021)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetHeight([In()] int OutIdx);
        
        /// <summary>
        /// The count comes back per OutIdx; GetHorzResolution and GetVertResolution take that same
        /// OutIdx together with a ResIdx.
        /// </summary>
        [DispId(1022)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetNumResolutions([In()] int OutIdx);
        
        [DispId(1023)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetHorzResolution([In()] int OutIdx, [In()] int ResIdx);
        
        [DispId(1024)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetVertResolution([In()] int OutIdx, [In()] int ResIdx);
    }
    
    /// <summary>
    /// Vtable-only form of the transform, bound strictly by slot order after IUnknown. Inserting or
    /// moving a member shifts every later call onto the wrong native function, while renaming one
    /// does not. It repeats the Disp members and adds ImageSource, Label and Caching; each property
    /// takes a getter slot and then the setter slot right after it.
    /// </summary>
    [ComImport()]
    [Guid("2AA88280-E66E-11D1-8012-00104B245B57")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IImxTransform {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        
        /// <summary>
        /// The DispIds follow slot position from a base of 0x60010000, which is 1610678272.
        /// ControlName is slot 0, so the ImageSource getter is slot 1 and gets 1610678273. Label's
        /// getter comes after the two ImageSource accessors and StatusOK, at slot 4, giving
        /// 1610678276.
        /// </summary>
        [DispId(1610678273)]
        string ImageSource {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The [In] BSTR only travels from managed to native code; nothing is copied back.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool StatusOK();
        
        [DispId(1610678276)]
        string Label {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DumpGraph([In()] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// This is a single flag with no output index, separate from SetCaching and GetCaching,
        /// which address one output through OutIdx.
        /// </summary>
        [DispId(1610678279)]
        bool Caching {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetCaching([In()] int OutIdx, [In()] bool CachingEnabled);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetCaching([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ImxColorSpace GetColorSpace([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ImxSpatialUnit GetUnit([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetWidth([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetHeight([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetNumResolutions([In()] int OutIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetHorzResolution([In()] int OutIdx, [In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetVertResolution([In()] int OutIdx, [In()] int ResIdx);
    }
    
    /// <summary>
    /// Creatable wrapper: new activates the COM class registered under this Guid.
    /// ClassInterfaceType.None means no extra class interface is generated, so callers reach the
    /// object through the listed interfaces. Count exists only as an explicit
    /// IEKCCategoryCollection member and needs a cast to that interface.
    /// </summary>
    [ComImport()]
    [Guid("84F1E064-9B41-11D3-8A3B-9D3E762A494A")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class WELBEREXCategoryCollectionClass : IEKCCategoryCollectionDisp, WELBEREXCategoryCollection, IEKCCategoryCollection, IEnumerable {
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler turns the native
        /// IEnumVARIANT into a managed IEnumerator, which lets foreach walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// The entry returns as an IDispatch-marshaled object under DispId 2; the explicit
        /// IEKCCategoryCollection.Item below has the same signature but binds separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(2)]
        public virtual extern object Item([In()] int index);
        
        extern int EvvaRia.IEKCCategoryCollection.Count {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object EvvaRia.IEKCCategoryCollection.Item([In()] int index);
    }
    
    /// <summary>
    /// Works like the category collection, but DefaultMember is Item at DispId 0, so a late-bound
    /// call that names no member reaches Item. Directory and Count are reachable only through
    /// IEKCCreativeCategoryList.
    /// </summary>
    [ComImport()]
    [Guid("98509AC2-935B-11D1-A00B-00609753E52B")]
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Item")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class WELBEREXCreativeCatListClass : IEKCCreativeCategoryListDisp, WELBEREXCreativeCatList, IEKCCreativeCategoryList, IEnumerable {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void InitObject();
        
        /// <summary>
        /// The native VARIANT becomes an object through MarshalAs Struct, so its runtime type
        /// depends on what the native side stores; flags passes through as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2)]
        public virtual extern object GetCategories([In()] int flags);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [DispId(-4)]
        public virtual extern IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0)]
        public virtual extern object Item([In()] int index);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void EvvaRia.IEKCCreativeCategoryList.InitObject();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object EvvaRia.IEKCCreativeCategoryList.GetCategories([In()] int flags);
        
        /// <summary>
        /// Directory is read-write, but only through a cast to IEKCCreativeCategoryList; both
        /// accessors pass the value as a BSTR.
        /// </summary>
        extern string EvvaRia.IEKCCreativeCategoryList.Directory {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern int EvvaRia.IEKCCreativeCategoryList.Count {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object EvvaRia.IEKCCreativeCategoryList.Item([In()] int index);
    }

    /// <summary>
    /// A single-slot interface. SaveAndClone writes to pstm, the IStream declared below, and passes
    /// fClearDirty through unchanged.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("09ED4F40-248A-11D5-A5AD-0006297770B2")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IPersistWithImgChainClone {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveAndClone([In()] [MarshalAs(UnmanagedType.Interface)] IStream pstm, [In()] bool fClearDirty);
    }
    
    /// <summary>
    /// Dispatch form of the scene with only the two layer getters, at DispIds 8 and 9. Layers
    /// return as IUnknown, so callers must cast the object to the interface they expect.
    /// </summary>
    [ComImport()]
    [Guid("D808F494-8438-11D4-BFAE-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IWelberexCreativeSceneDisp {
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetBackgroundLayer();
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetForegroundLayer([In()] short layer);
    }
    
    /// <summary>
    /// Name, Id, priority, BMPPath and Type are read-only, and PathName is read-write. PathName
    /// takes two slots, which puts NumberForegroundLayers at slot 7 and DispId 1610678279, so no
    /// member here carries 1610678278.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("59F610E6-84C7-11D4-BFAE-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IWelberexCreativeScene {
        
        [DispId(1610678272)]
        string Name {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Id {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678274)]
        int priority {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(1610678275)]
        string BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678276)]
        string Type {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678277)]
        string PathName {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1610678279)]
        short NumberForegroundLayers {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetBackgroundLayer();
        
        /// <summary>
        /// layer is a short, the same type as NumberForegroundLayers, so both the count and the
        /// index stay within the 16-bit range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetForegroundLayer([In()] short layer);
    }
    
    /// <summary>
    /// Base stream interface with two slots; cb is the requested byte count, and pcbRead or
    /// pcbWritten receives the count actually transferred.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    public interface ISequentialStream {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);
    }
    
    /// <summary>
    /// A derived ComImport interface does not inherit its base's vtable slots in .NET. RemoteRead
    /// and RemoteWrite are therefore declared again with new as the first two slots. Removing them
    /// would shift RemoteSeek and every later method onto the wrong native slot.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    public interface IStream : EvvaRia.ISequentialStream {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void RemoteRead(out byte pv, [In()] uint cb, out uint pcbRead);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void RemoteWrite([In()] ref byte pv, [In()] uint cb, out uint pcbWritten);
        
        /// <summary>
        /// dwOrigin selects the point that dlibMove is applied from, and plibNewPosition receives
        /// the position after the seek.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteSeek([In()] _LARGE_INTEGER dlibMove, [In()] uint dwOrigin, out _ULARGE_INTEGER plibNewPosition);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSize([In()] _ULARGE_INTEGER libNewSize);
        
        /// <summary>
        /// Copies up to cb bytes into pstm and reports the bytes read and the bytes written through
        /// two separate out values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteCopyTo([In()] [MarshalAs(UnmanagedType.Interface)] IStream pstm, [In()] _ULARGE_INTEGER cb, out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Commit([In()] uint grfCommitFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Revert();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LockRegion([In()] _ULARGE_INTEGER libOffset, [In()] _ULARGE_INTEGER cb, [In()] uint dwLockType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnlockRegion([In()] _ULARGE_INTEGER libOffset, [In()] _ULARGE_INTEGER cb, [In()] uint dwLockType);
        
        /// <summary>
        /// grfStatFlag is passed through as a uint and the filled tagSTATSTG comes back through the
        /// out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stat(out tagSTATSTG pstatstg, [In()] uint grfStatFlag);
        
        /// <summary>
        /// The new stream comes back through an out parameter and not as a return value, because
        /// the method returns void.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
    }
    
    /// <summary>
    /// Setter-only settings interface: every call takes its value in and returns nothing, so
    /// nothing here reads a setting back. Names are used as they stand, since only slot order binds
    /// them to native code.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E8A82350-991D-11D3-9752-0004ACC6F9E0")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IImxSpatialMgmt {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetToLuminance([In()] bool newVal);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoProfileBeforeSharpenning([In()] bool newVal);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddSharpenning();
        
        /// <summary>
        /// LoadGainFunction and SetCoring take their setting as a BSTR string, not as a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LoadGainFunction([In()] [MarshalAs(UnmanagedType.BStr)] string newVal);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetCoring([In()] [MarshalAs(UnmanagedType.BStr)] string newVal);
    }

    /// <summary>
    /// Codes returned by GetColorSpace. The explicit values 0 to 30 must equal the native codes,
    /// and IMX_UNKNOWN is 0, which is also default(ImxColorSpace).
    /// </summary>
    public enum ImxColorSpace {
        IMX_UNKNOWN = 0,
        IMX_CIEXYZD65 = 1,
        IMX_CMY = 2,
        IMX_CMYK = 3,
        IMX_GENERIC1 = 4,
        IMX_GENERIC3 = 5,
        IMX_GENERIC4 = 6,
        IMX_GENERICN = 7,
        IMX_LUM = 8,
        IMX_LUMA = 9,
        IMX_NIF8 = 10,
        IMX_NIFLINEAR = 11,
        IMX_NIFPRIME = 12,
        IMX_PCDLUM = 13,
        IMX_PCDRGB = 14,
        IMX_PCDYCC = 15,
        IMX_PCDYCCA = 16,
        IMX_PCSXYZ = 17,
        IMX_RGB = 18,
        IMX_RGBA = 19,
        IMX_RIMRGB = 20,
        IMX_TSPACE = 21,
        IMX_USPACE = 22,
        IMX_YCbCr = 23,
        IMX_YCbCrA = 24,
        IMX_ERIMM = 25,
        IMX_RIMM = 26,
        IMX_ROMM = 27,
        IMX_RPD = 28,
        IMX_PCSCIELAB = 29,
        IMX_ADOBESRGB = 30,
    }
    
    /// <summary>
    /// Units returned by GetUnit. Values run 0 to 13 and then jump to IMX_UNDEFINED at 999, so a
    /// loop or array indexed by value over 0 to 13 misses it.
    /// </summary>
    public enum ImxSpatialUnit {
        IMX_ARBITRARY = 0,
        IMX_PIXEL = 1,
        IMX_WIDTH = 2,
        IMX_HEIGHT = 3,
        IMX_NORMALIZED = 4,
        IMX_METER = 5,
        IMX_MICRON = 6,
        IMX_MM = 7,
        IMX_CM = 8,
        IMX_DM = 9,
        IMX_MIL = 10,
        IMX_PT = 11,
        IMX_PICA = 12,
        IMX_INCH = 13,
        IMX_UNDEFINED = 999,
    }
    
    /// <summary>
    /// The members have no explicit values, so they are 0, 1 and 2 in declaration order; inserting
    /// a member earlier would renumber the ones after it.
    /// </summary>
    public enum ImxInterleaveDirection {
        IMX_UNKNOWN_INTERLEAVE,
        IMX_LINE_INTERLEAVE,
        IMX_COLUMN_INTERLEAVE,
    }
    
    /// <summary>
    /// Values start at 1, so default(ImxCreativeType), which is 0, matches no named member.
    /// </summary>
    public enum ImxCreativeType {
        IMX_CREATIVE_GRAPHICS = 1,
        IMX_CREATIVE_BORDER = 2,
        IMX_CREATIVE_SCENE = 3,
    }
    
    /// <summary>
    /// Implicit values run 0 to 7 in declaration order, with IMX_NOP as 0 and the default;
    /// reordering the members changes their numeric values.
    /// </summary>
    public enum ImxOrientation {
        IMX_NOP,
        IMX_RCW,
        IMX_RCCW,
        IMX_R180,
        IMX_FHOR,
        IMX_FVER,
        IMX_FULLR,
        IMX_FURLL,
    }
}
