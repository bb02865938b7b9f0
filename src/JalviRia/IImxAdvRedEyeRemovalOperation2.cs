/*
 * Declares the managed view of a native dual COM interface for a red-eye removal operation.
 * Callers set the image source and parameter file settings, run detection synchronously or
 * asynchronously, and then read, edit, append or remove defect entries by index. Per-defect
 * accessors take a defectIndex, while list-wide members such as NumDefects, ClearDefectList and
 * DefectCorrectionLevelForAll take none. Because no member carries PreserveSig, each native
 * HRESULT stays hidden: a failing HRESULT is raised as an exception, and a non-void result comes
 * from the native retval parameter.
 */
namespace JalviRia {
    /// <summary>
    /// ComImport plus the GUID makes a cast of a COM object's runtime callable wrapper to this
    /// interface issue QueryInterface for that IID, so the cast throws InvalidCastException if the
    /// native object does not support it; InterfaceIsDual allows both vtable calls and late-bound
    /// IDispatch calls.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("7A14FA3B-66B7-4B7B-98DA-40C1CCAE8312")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(256)))]
    public interface IImxAdvRedEyeRemovalOperation2 : IImxAdvRedEyeRemovalOperation {
        
        /// <summary>
        /// The vtable of a ComImport interface holds only the members declared in that interface,
        /// in declaration order after the IDispatch slots, so inserting, removing or reordering any
        /// member below shifts every later slot and sends calls to the wrong native method.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ControlName();
        
        /// <summary>
        /// A DispId is used only by late-bound IDispatch calls; early-bound calls go by slot, with
        /// the getter taking one slot and the setter the next.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678273)]
        string ImageSource {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A bool in a COM interface marshals as VARIANT_BOOL by default, and a failing HRESULT
        /// throws rather than returning false.
        /// </summary>
        bool StatusOK();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678276)]
        string Label {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        void DumpGraph([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Filename);
        
        /// <summary>
        /// This property takes no output index, while SetCaching and GetCaching below take an
        /// OutIdx, so the two forms are separate calls into the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678279)]
        bool Caching {
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        void SetCaching([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] bool CachingEnabled);
        
        bool GetCaching([System.Runtime.InteropServices.In()] int OutIdx);
        
        JalviRia.ImxColorSpace GetColorSpace([System.Runtime.InteropServices.In()] int OutIdx);
        
        JalviRia.ImxSpatialUnit GetUnit([System.Runtime.InteropServices.In()] int OutIdx);
        
        double GetWidth([System.Runtime.InteropServices.In()] int OutIdx);
        
        double GetHeight([System.Runtime.InteropServices.In()] int OutIdx);
        
        int GetNumResolutions([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// Both the output index and the resolution index go across as 32-bit ints without
        /// conversion.
        /// </summary>
        int GetHorzResolution([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] int ResIdx);
        
        int GetVertResolution([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] int ResIdx);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        bool UseManualDetection {
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        string ParameterFilename {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        int DetectDefects();
        
        /// <summary>
        /// Defect centers and sizes cross as 16-bit shorts, so a caller converting from int must
        /// stay within -32768 to 32767; in an unchecked cast, 40000 becomes 40000 - 65536 = -25536.
        /// </summary>
        short GetDefectXCenter([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectXCenter([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short XCenter);
        
        short GetDefectYCenter([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectYCenter([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short YCenter);
        
        short GetDefectXSize([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectXSize([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short XSize);
        
        short GetDefectYSize([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectYSize([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short YSize);
        
        /// <summary>
        /// The colour, skin and distance values pass as plain doubles by value, with no range check
        /// on the managed side.
        /// </summary>
        double GetDefectLuminance([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectLuminance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Luminance);
        
        double GetDefectHue([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectHue([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Hue);
        
        double GetDefectSaturation([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectSaturation([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Saturation);
        
        double GetDefectSkinLuminance([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectSkinLuminance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Luminance);
        
        double GetDefectSkinHue([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectSkinHue([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Hue);
        
        double GetDefectSkinSaturation([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectSkinSaturation([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Saturation);
        
        double GetDefectInterEyeDistance([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectInterEyeDistance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double InterEyeDistance);
        
        double GetDefectCorrectionLevel([System.Runtime.InteropServices.In()] int defectIndex);
        
        void SetDefectCorrectionLevel([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Level);
        
        /// <summary>
        /// The property declares only a getter, so it takes one vtable slot, and the setter-less
        /// DispId is read-only through IDispatch as well.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743837)]
        int NumDefects {
            get;
        }
        
        void RemoveDefectFromList([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// Seven consecutive doubles follow the four shorts in the same order as the per-defect
        /// accessors above. Swapping two of them still compiles, so each argument must be matched
        /// by position: Luminance, Hue, Saturation, SkinLuminance, SkinHue, SkinSaturation,
        /// InterEyeDistance, Level.
        /// </summary>
        void AppendDefectToList([System.Runtime.InteropServices.In()] short XCenter, [System.Runtime.InteropServices.In()] short YCenter, [System.Runtime.InteropServices.In()] short XSize, [System.Runtime.InteropServices.In()] short YSize, [System.Runtime.InteropServices.In()] double Luminance, [System.Runtime.InteropServices.In()] double Hue, [System.Runtime.InteropServices.In()] double Saturation, [System.Runtime.InteropServices.In()] double SkinLuminance, [System.Runtime.InteropServices.In()] double SkinHue, [System.Runtime.InteropServices.In()] double SkinSaturation, [System.Runtime.InteropServices.In()] double InterEyeDistance, [System.Runtime.InteropServices.In()] double Level);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743840)]
        string ParameterRootDirName {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This list-wide level sits beside SetDefectCorrectionLevel, which takes a defectIndex, so
        /// one value and one indexed value are reached by two separate calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743842)]
        double DefectCorrectionLevelForAll {
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        void ClearDefectList();
        
        /// <summary>
        /// Like the other properties, this one has a getter slot followed by a setter slot, so its
        /// position among the members fixes both slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool RetainVectors {
            get;
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The object is marshaled as a raw IUnknown pointer: a managed object reaches native code
        /// through a COM callable wrapper, and null passes a null pointer. The native side obtains
        /// any further interface it needs from that pointer by QueryInterface, so a callback object
        /// must expose it.
        /// </summary>
        void DetectDefectsAsync([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pCB);
    }
}
