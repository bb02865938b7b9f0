/*
 * Declares the managed view of a native COM interface so .NET code can call the object through a
 * runtime callable wrapper. Casting a COM object to this interface makes the runtime call
 * QueryInterface with the GUID below. Each call then goes through the native vtable slot that
 * matches the member's position in this declaration. The members set an image source and caching,
 * query per-output size and resolution, detect defects, edit a per-defect list by index, and move
 * retained vectors to and from a VARIANT.
 */
namespace JalviRia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because the interface is ComImport and IUnknown-based, declaration order is the vtable
    /// layout. Reordering, inserting or removing a member shifts every later slot and calls the
    /// wrong native method. .NET interop does not lay out base interface members in a derived
    /// ComImport interface's vtable, so every slot the native object exposes must be declared here,
    /// in order.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F49F956D-B8A9-411D-8CE0-0B7B63EB7A4D")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IImxAdvRedEyeRemovalOperation3 : IImxAdvRedEyeRemovalOperation2
    {
        /// <summary>
        /// The returned BSTR is converted to a managed string by the marshaller, which frees the
        /// native copy after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ControlName();
        /// <summary>
        /// Each property accessor takes its own vtable slot in the order written, getter before
        /// setter. Swapping them breaks the layout just as reordering methods does.
        /// </summary>
        [DispId(0x60010001)]
        string ImageSource {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // An [In] BSTR is allocated by the marshaller for the call and freed afterwards, so
            // the native side must not keep the pointer.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// In COM interop a bool return or parameter is marshalled as VARIANT_BOOL, a 16-bit value
        /// where true is -1, not as a 4-byte Win32 BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StatusOK();
        [DispId(0x60010004)]
        string Label {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpGraph([In, MarshalAs(UnmanagedType.BStr)] string Filename);
        [DispId(0x60010007)]
        bool Caching {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Caching here is set per output index, while the Caching property above takes no index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCaching([In] int OutIdx, [In] bool CachingEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetCaching([In] int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        ImxColorSpace GetColorSpace([In] int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        ImxSpatialUnit GetUnit([In] int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetWidth([In] int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetHeight([In] int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNumResolutions([In] int OutIdx);
        /// <summary>
        /// ResIdx is a second index on top of OutIdx. Both are passed through to the native object
        /// unchecked on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetHorzResolution([In] int OutIdx, [In] int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVertResolution([In] int OutIdx, [In] int ResIdx);
        [DispId(0x60020000)]
        bool UseManualDetection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(0x60020002)]
        string ParameterFilename {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        int DetectDefects();
        /// <summary>
        /// Each defect field has a getter and setter keyed by defectIndex. Centers and sizes are
        /// 16-bit shorts, so values beyond -32768..32767 need an explicit narrowing cast before
        /// being passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        short GetDefectXCenter([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectXCenter([In] int defectIndex, [In] short XCenter);
        [MethodImpl(MethodImplOptions.InternalCall)]
        short GetDefectYCenter([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectYCenter([In] int defectIndex, [In] short YCenter);
        [MethodImpl(MethodImplOptions.InternalCall)]
        short GetDefectXSize([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectXSize([In] int defectIndex, [In] short XSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        short GetDefectYSize([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectYSize([In] int defectIndex, [In] short YSize);
        /// <summary>
        /// Colour fields are doubles, unlike the short geometry fields above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectLuminance([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectLuminance([In] int defectIndex, [In] double Luminance);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectHue([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectHue([In] int defectIndex, [In] double Hue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectSaturation([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectSaturation([In] int defectIndex, [In] double Saturation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectSkinLuminance([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectSkinLuminance([In] int defectIndex, [In] double Luminance);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectSkinHue([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectSkinHue([In] int defectIndex, [In] double Hue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectSkinSaturation([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectSkinSaturation([In] int defectIndex, [In] double Saturation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectInterEyeDistance([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectInterEyeDistance([In] int defectIndex, [In] double InterEyeDistance);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetDefectCorrectionLevel([In] int defectIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefectCorrectionLevel([In] int defectIndex, [In] double Level);
        /// <summary>
        /// NumDefects is read-only and has no setter slot. The list changes only through the
        /// append, remove and clear methods.
        /// </summary>
        [DispId(0x6002001d)]
        int NumDefects { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveDefectFromList([In] int defectIndex);
        /// <summary>
        /// The four shorts and eight doubles follow the same order as the per-defect getters above.
        /// Because the arguments share types, swapping two of them compiles without error and
        /// stores the values in the wrong fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AppendDefectToList([In] short XCenter, [In] short YCenter, [In] short XSize, [In] short YSize, [In] double Luminance, [In] double Hue, [In] double Saturation, [In] double SkinLuminance, [In] double SkinHue, [In] double SkinSaturation, [In] double InterEyeDistance, [In] double Level);
        [DispId(0x60020020)]
        string ParameterRootDirName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x60020022)]
        double DefectCorrectionLevelForAll {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearDefectList();
        [DispId(0x60030000)]
        bool RetainVectors {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The callback object is marshalled as a raw IUnknown pointer. For a managed object the
        /// runtime passes a COM-callable wrapper, so the object must be visible to COM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DetectDefectsAsync([In, MarshalAs(UnmanagedType.IUnknown)] object pCB);
        [DispId(0x60040000)]
        bool DisableAutoDetect {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetControl();
        /// <summary>
        /// This method takes a short index, whereas the other defect methods take an int, so
        /// callers must narrow the index. It returns the center as two doubles through out
        /// parameters instead of the short values given by GetDefectXCenter and GetDefectYCenter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDefectLocation([In] short defectIndex, out double pXCenter, out double pYCenter);
        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT. The out value is converted
        /// to a managed object whose runtime type depends on what the native side puts in the
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void VectorsToBytearray([MarshalAs(UnmanagedType.Struct)] out object pVarPersistBytes);
        /// <summary>
        /// This takes the same VARIANT marshaling as the output of VectorsToBytearray, so a value
        /// read there can be passed straight back here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BytearrayToVectors([In, MarshalAs(UnmanagedType.Struct)] object varPersistBytes);
    }
}
